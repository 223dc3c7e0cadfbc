/*
 * Removes the prefix operator in front of an IsNullOrWhiteSpace or IsNotNullOrWhiteSpace call by
 * renaming the call to its opposite, so !s.IsNullOrWhiteSpace() becomes s.IsNotNullOrWhiteSpace().
 * Any other shape or method name leaves the document as it was.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.CodeActions
{
    public class IsNullOrWhiteSpaceInversionCodeAction : CodeAction
    {
        private const string IsNotNullOrWhiteSpaceName = "IsNotNullOrWhiteSpace";
        private const string IsNullOrWhiteSpaceName = "IsNullOrWhiteSpace";

        public IsNullOrWhiteSpaceInversionCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document = document;
            _invocation = invocation;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // The parent is the operator node that gets replaced; without one there is nothing to
            // remove.
            if (_invocation.Parent is not PrefixUnaryExpressionSyntax)
            {
                return _document;
            }

            var calledMethod = _invocation.GetCalledMethod();
            // Each of the two names maps to the other; any other name maps to an empty string,
            // which the check below turns into a no-op.
            var changedMethodName = calledMethod switch
            {
                IsNullOrWhiteSpaceName    => IsNotNullOrWhiteSpaceName,
                IsNotNullOrWhiteSpaceName => IsNullOrWhiteSpaceName,
                _                         => string.Empty
            };

            if (string.IsNullOrEmpty(changedMethodName))
            {
                return _document;
            }

            // The whole parent expression, operator included, is replaced by the renamed
            // invocation.
            return await _document.ReplaceNode(_invocation.Parent, _invocation.WithMethodName(changedMethodName), cancellationToken).ConfigureAwait(false);
        }

        private readonly Document _document;
        private readonly InvocationExpressionSyntax _invocation;
    }
}
