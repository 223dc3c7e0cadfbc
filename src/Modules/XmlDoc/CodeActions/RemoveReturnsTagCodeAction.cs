/*
 * Code fix that removes the returns tag from a method's XML documentation. It uses
 * SyntaxFactoryHelper.RemoveReturnsTag and then replaces the original method node in the document.
 * The change is syntax-only, so no semantic model is requested.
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
    public class RemoveReturnsTagCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly MethodDeclarationSyntax _method;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public RemoveReturnsTagCodeAction([NotNull] Document document, [NotNull] MethodDeclarationSyntax method, [NotNull] string title)
        {
            _document = document;
            _method = method;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // The method passed to the constructor must come from this document's tree, since it
            // serves both as the source of the rewrite and as the node that ReplaceNode searches
            // for.
            var replacingNode = SyntaxFactoryHelper.RemoveReturnsTag(_method);
            return await _document.ReplaceNode(_method, replacingNode, cancellationToken);
        }
    }
}
