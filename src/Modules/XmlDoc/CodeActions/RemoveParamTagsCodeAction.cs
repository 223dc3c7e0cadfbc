/*
 * Code fix that removes the param tags from a member's XML documentation. It builds the stripped
 * node with SyntaxFactoryHelper.RemoveParamTags and swaps it for the original member in the
 * document. No semantic model is needed, because the change is purely syntactic.
 */
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    public class RemoveParamTagsCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly MemberDeclarationSyntax _member;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public RemoveParamTagsCodeAction([NotNull] Document document, [NotNull] MemberDeclarationSyntax member, [NotNull] string title)
        {
            _document = document;
            _member = member;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // The replacement is built from the stored node, so the node must still belong to this
            // document's tree for ReplaceNode to locate it.
            var replacingNode = SyntaxFactoryHelper.RemoveParamTags(_member);
            return await _document.ReplaceNode(_member, replacingNode, cancellationToken).ConfigureAwait(false);
        }
    }
}
