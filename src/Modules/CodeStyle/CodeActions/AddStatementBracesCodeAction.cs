/*
 * Code action behind the NORRADOR03003 fix: it wraps the body of the flagged statement in a block,
 * so if (x) y(); becomes if (x) { y(); }.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.CodeActions
{
    public class AddStatementBracesCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly SyntaxNode _statement;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public AddStatementBracesCodeAction(Document document, SyntaxNode statement, string title)
        {
            _document = document;
            _statement = statement;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var bodyStatement = _statement.GetExpectedStatementBody();
            // When no body can be found, the document is returned unchanged and applying the
            // action does nothing.
            if (bodyStatement is null)
                return _document;

            // Block takes the body statement itself, so the original body moves inside the new
            // braces.
            return await _document.ReplaceNode(bodyStatement, SyntaxFactory.Block(bodyStatement), cancellationToken).ConfigureAwait(false);
        }
    }
}
