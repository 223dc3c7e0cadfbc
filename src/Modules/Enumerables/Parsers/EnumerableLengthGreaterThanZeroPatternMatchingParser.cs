/*
 * Unwraps an is-expression whose pattern is directly a property pattern, such as value is {
 * Length: > 0 }, handing that pattern to the abstract base through the out parameter. For any
 * other node it returns null and leaves the out pattern null.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    /// <summary>
    /// PatternMatching-parser for <c>value is { Length: > 0, Count: > 0 }</c>.
    /// </summary>
    public class EnumerableLengthGreaterThanZeroPatternMatchingParser : AbstractEnumerableLengthGreaterThanZeroPatternMatchingParser
    {
        protected override IsPatternExpressionSyntax? GetUnwrappedPattern(SyntaxNode node, out RecursivePatternSyntax? recursivePattern)
        {
            recursivePattern = null;

            // The empty property pattern on Expression requires the tested expression to be
            // present.
            if (node is not IsPatternExpressionSyntax { Pattern: RecursivePatternSyntax newRecursivePattern, Expression: { } } isPattern)
            {
                return null;
            }

            recursivePattern = newRecursivePattern;
            return isPattern;
        }
    }
}
