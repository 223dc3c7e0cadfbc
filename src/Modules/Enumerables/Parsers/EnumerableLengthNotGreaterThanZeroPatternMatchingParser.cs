/*
 * Unwraps the negated form value is not { ... }, where the property pattern sits inside a
 * UnaryPatternSyntax, which is how C# represents the not pattern. The inner property pattern is
 * handed to the abstract base through the out parameter; on any other shape it returns null and
 * the out pattern stays null.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    /// <summary>
    /// PatternMatching-parser for <em>not greater than 0</em>.
    /// <para/>
    /// Example: <c>value is not { Length: <= 0, Count: <= 0 }</c>.
    /// </summary>
    public class EnumerableLengthNotGreaterThanZeroPatternMatchingParser : AbstractEnumerableLengthGreaterThanZeroPatternMatchingParser
    {
        protected override IsPatternExpressionSyntax? GetUnwrappedPattern(SyntaxNode node, out RecursivePatternSyntax? recursivePattern)
        {
            recursivePattern = null;

            // A bare value is { ... } has no unary wrapper and is rejected here.
            if (node is not IsPatternExpressionSyntax { Pattern: UnaryPatternSyntax { Pattern: RecursivePatternSyntax newRecursivePattern } } isPattern)
            {
                return null;
            }

            recursivePattern = newRecursivePattern;
            return isPattern;
        }
    }
}
