/*
 * Matches string.Join calls with exactly two arguments. The overridden properties give
 * CommonInvocationParser the receiver name and method name, and IsDesiredNodeInternal adds only
 * the argument-count filter.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    /// <summary>
    /// Parser for <c>string.Join(separator, items)</c> calls with exactly 2 arguments.
    /// </summary>
    public class StringJoinParser : CommonInvocationParser
    {
        private const int ExpectedArgumentsCount = 2;

        protected override string InstanceName => "string";

        protected override IEnumerable<string> MethodsNames => new[] { "Join" };

        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // string.Join(",", a, b) passes three arguments and is rejected.
            return invocation.ArgumentList.Arguments.Count == ExpectedArgumentsCount;
        }
    }
}
