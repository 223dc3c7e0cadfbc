/*
 * Replaces an is-pattern expression with one that tests the same expression against an empty list
 * pattern, turning x is <pattern> into x is []. That pattern matches only when x is not null and
 * has no elements. All the work is one ReplaceNode call, and no using is added, since list
 * patterns need no import.
 */
using System.Threading;
using System.Threading.Tasks;

using Norrador.Core.Analyzers.Extensions.Documents;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    /// <summary>
    /// The list pattern is built from default(SeparatedSyntaxList&lt;PatternSyntax&gt;), an empty
    /// list of subpatterns, which is what gives [].
    /// </summary>
    [UsedImplicitly]
    public class EnumerableLengthNotGreaterThanZeroPatternMatchingCodeAction : CodeAction
    {
        private readonly Document                     _document;
        private readonly IsPatternExpressionSyntax    _isPattern;

        public EnumerableLengthNotGreaterThanZeroPatternMatchingCodeAction(Document document, IsPatternExpressionSyntax isPattern, string title)
        {
            _document           = document;
            _isPattern          = isPattern;
            Title               = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
            => _document.ReplaceNode(_isPattern,
                                     SyntaxFactory.IsPatternExpression(_isPattern.Expression,
                                                                       SyntaxFactory.ListPattern(default(SeparatedSyntaxList<PatternSyntax>))),
                                     cancellationToken);
    }
}
