/*
 * Rewrites a static IsNullOrWhiteSpace call into an extension call on its argument and adds the
 * using directive for the extension namespace. When the call sits under a logical not, the whole
 * negated expression is replaced by the IsNotNullOrWhiteSpace form, so the negation disappears.
 * Both edits are made on one compilation unit, which then replaces the old one in the document.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.CodeActions
{
    public class IsNullOrWhiteSpaceCodeAction : CodeAction
    {
        private const string IsNotNullOrWhiteSpaceName = "IsNotNullOrWhiteSpace";
        private const string IsNullOrWhiteSpaceName = "IsNullOrWhiteSpace";

        public IsNullOrWhiteSpaceCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document = document;
            _invocation = invocation;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Example: for !string.IsNullOrWhiteSpace(name) the parent is the ! node, so
            // IsNotNullOrWhiteSpace is built on name and the ! node is the one replaced.
            var isNotExpression = _invocation.Parent.IsKind(SyntaxKind.LogicalNotExpression);
            var extensionName = isNotExpression ? IsNotNullOrWhiteSpaceName : IsNullOrWhiteSpaceName;
            var argumentExpression = _invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression;
            // A call without arguments has nothing to become the receiver, so the document is
            // returned unchanged.
            if (argumentExpression == null)
            {
                return _document;
            }

            var invocation = SyntaxFactoryHelper.CreateSimpleInvocation(argumentExpression, extensionName);
            SyntaxNode changingNode = isNotExpression ? _invocation.Parent : _invocation;

            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // The node swap must come before adding the using, because changingNode belongs to the
            // original tree and cannot be found in a tree that has already been rebuilt.
            var newUnit = unit.ReplaceNode(changingNode, invocation);
            newUnit = newUnit.AddUsingDirectives("Norrador.Core.Extensions.StringExtensions");
            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        private readonly Document _document;
        private readonly InvocationExpressionSyntax _invocation;
    }
}
