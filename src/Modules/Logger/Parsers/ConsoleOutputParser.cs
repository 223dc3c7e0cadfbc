/*
 * Describes Console.WriteLine calls for the invocation parser it extends. The instance and method
 * names are declared as overrides. The extra node check accepts only calls with a single argument
 * whose expression is a string literal, an addition such as "a" + b, or a member access such as
 * x.Name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.Logger.Parsers
{
    /// <inheritdoc />
    public class ConsoleOutputParser : CommonInvocationParser
    {
        /// <summary>
        /// A call like WriteLine(format, value) has two arguments, so it is rejected before the
        /// argument kind is looked at.
        /// </summary>
        private const int ExpectedArgumentsCount = 1;
        
        /// <inheritdoc />
        protected override string InstanceName => "Console";
        /// <inheritdoc />
        protected override IEnumerable<string> MethodsNames => new[] {"WriteLine"};

        /// <inheritdoc />
        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocationExpressionSyntax,
            SemanticModel semanticModel, CancellationToken cancellationToken)
            => invocationExpressionSyntax.ArgumentList.Arguments.Count == ExpectedArgumentsCount &&
               invocationExpressionSyntax.ArgumentList.Arguments.First().Expression is {} argumentExpression &&
               argumentExpression.Kind() is SyntaxKind.StringLiteralExpression or SyntaxKind.AddExpression or SyntaxKind.SimpleMemberAccessExpression;
    }
}
