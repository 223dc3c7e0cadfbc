/*
 * Recognises IsNullOrWhiteSpace or IsNotNullOrWhiteSpace calls made on a string receiver and
 * placed directly under a prefix operator, the shape that IsNullOrWhiteSpaceInversionCodeAction
 * flips.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.Parsers
{
    public class IsNullOrWhiteSpaceInversionParser : CommonInvocationParser
    {
        protected override string InstanceName => string.Empty;

        protected override IEnumerable<string> MethodsNames => new[] { "IsNullOrWhiteSpace", "IsNotNullOrWhiteSpace" };

        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Only member-access calls qualify, because the receiver expression is what gets
            // type-checked below.
            if (invocation.Expression is not MemberAccessExpressionSyntax accessExpression || accessExpression.Expression == null)
            {
                return false;
            }

            if (invocation.Parent is not PrefixUnaryExpressionSyntax)
            {
                return false;
            }

            // A receiver without a resolved symbol, such as a string literal, gives a null type,
            // and the call is rejected.
            var symbol = semanticModel.GetSymbolInfo(accessExpression.Expression, cancellationToken).Symbol;
            var type = symbol?.GetSymbolType();
            return type != null && semanticModel.IsTypeOf<string>(type);
        }
    }
}
