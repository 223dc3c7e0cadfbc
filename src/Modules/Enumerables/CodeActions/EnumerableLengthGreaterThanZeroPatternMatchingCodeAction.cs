/*
 * Replaces an is-pattern expression with an IsNotNullOrEmpty call on the expression the pattern
 * tests. It then adds a using for the EnumerableExtensions namespace so that the extension method
 * resolves. For a node items is <pattern>, the result is items.IsNotNullOrEmpty(), whatever the
 * pattern was.
 */
using System.Threading;
using System.Threading.Tasks;

using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Utils;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    [UsedImplicitly]
    public class EnumerableLengthGreaterThanZeroPatternMatchingCodeAction : CodeAction
    {
        private const string IsNotNullOrEmptyName = "IsNotNullOrEmpty";

        private readonly Document                     _document;
        private readonly IsPatternExpressionSyntax    _isPattern;

        public EnumerableLengthGreaterThanZeroPatternMatchingCodeAction(Document document, IsPatternExpressionSyntax isPattern, string title)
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
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Only _isPattern.Expression is carried into the new call. Everything to the right of
            // is is dropped when the node is replaced, so any other tests inside the pattern do
            // not appear in the result.
            var invocation  = SyntaxFactoryHelper.CreateSimpleInvocation(_isPattern.Expression, IsNotNullOrEmptyName);
            var document    = await _document.ReplaceNode(_isPattern, invocation, cancellationToken).ConfigureAwait(false);

            return await document.AddUsingsIfNotExist(cancellationToken, "Norrador.Core.Extensions.EnumerableExtensions").ConfigureAwait(false);
        }
    }
}
