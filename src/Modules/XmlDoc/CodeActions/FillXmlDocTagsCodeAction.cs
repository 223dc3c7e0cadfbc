/*
 * Code fix that regenerates documentation for a single node by delegating to
 * NodesDocumentationService. It then swaps the result into the document. A parameter node is
 * widened to its containing method, since param tags belong to the method's comment.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    public class FillXmlDocTagsCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly SyntaxNode _node;
        private readonly NodesDocumentationService _documentationService;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public FillXmlDocTagsCodeAction(
            [NotNull] Document document,
            [NotNull] SyntaxNode node,
            [NotNull] DocumentationTextProvider documentationProvider,
            [NotNull] string title)
        {
            _document = document;
            _node = node;
            // Each action builds its own service around the given text provider.
            _documentationService = new NodesDocumentationService(documentationProvider);
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // Parameters are reported one by one, but the whole method node is replaced so that
            // its comment can be rewritten.
            var changingNode = _node is ParameterSyntax
                ? _node.FindFirstParent<MethodDeclarationSyntax>()
                : _node;

            var replacingNode = _documentationService.GetDocumentedNode(changingNode, semanticModel, cancellationToken);
            // A null result from the service leaves the document unchanged.
            if (replacingNode == null) return _document;

            return await _document.ReplaceNode(changingNode, replacingNode, cancellationToken).ConfigureAwait(false);
        }
    }
}
