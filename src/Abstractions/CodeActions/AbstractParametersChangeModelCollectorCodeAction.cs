/*
 * Base for code actions that gather, per document, every node to rewrite when constructor
 * parameters change. For each source node that is a constructor parameter, it finds the member the
 * parameter initializes, that member's declaration and all its references across the solution.
 * FindChangedNode, supplied by subclasses, maps each found node to the node that will actually
 * change. Nodes are then grouped by document into DocumentChangeModel objects, and
 * GetUsingChangeModel may add one extra change per document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.FindSymbols;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Models;

namespace Norrador.Core.Analyzers.Abstractions.CodeActions
{
    /// <summary>
    ///     Code action fixer for enable typed argument.
    /// </summary>
    public abstract class AbstractParametersChangeModelCollectorCodeAction : CodeAction
    {
        /// <summary>
        ///     Document.
        /// </summary>
        protected readonly Document Document;

        /// <summary>
        /// Either the list given by the caller or a single-element array; only ParameterSyntax
        /// entries produce any change.
        /// </summary>
        private readonly IEnumerable<SyntaxNode> _nodes;


        /// <summary>
        ///     Create code action fixer.
        /// </summary>
        /// <param name="document">Document.</param>
        /// <param name="nodes">Source node.</param>
        /// <param name="title">Title.</param>
        protected AbstractParametersChangeModelCollectorCodeAction(Document document, IEnumerable<SyntaxNode> nodes,
            string title)
        {
            Document = document;
            _nodes = nodes;
            Title = title;
        }

        /// <summary>
        ///     Create code action fixer.
        /// </summary>
        /// <param name="document">Document.</param>
        /// <param name="node">Source node.</param>
        /// <param name="title">Title.</param>
        protected AbstractParametersChangeModelCollectorCodeAction(Document document, SyntaxNode node, string title)
        {
            Document = document;
            _nodes = new[] { node };
            Title = title;
        }


        /// <summary>
        ///     The title.
        /// </summary>
        public override string Title { get; }

        /// <summary>
        ///     Equivalence key.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected Solution Solution => Document.Project.Solution;

        /// <summary>
        ///     Collect models for changing.
        /// </summary>
        /// <param name="semanticModel">Semantic model.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>List of document changes.</returns>
        protected async Task<List<DocumentChangeModel>> CollectModelsAsync(SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var references = new List<ReferencedSymbol>();
            var declarations = new List<SyntaxNode>();

            // Every node's lookup is started before any is awaited, and the results are flattened
            // into one list of references and one of declarations.
            foreach (var declarationsAndReference in await _nodes
                .Select(x => GetParameterReferencesAsync(x, Solution, semanticModel, cancellationToken))
                .WhenAllAsync().ConfigureAwait(false))
            {
                references.AddRange(declarationsAndReference.References);
                declarations.AddRange(declarationsAndReference.Declarations);
            }

            // Each reference location becomes its document paired with the node at that span; when
            // a location has no source tree the chain yields null, so FindChangedNode must accept
            // null.
            var usages = references
                .SelectMany(x => x.Locations)
                .Select(x =>
                    (x.Document,
                        Node: FindChangedNode(x.Location.SourceTree?.GetRoot(cancellationToken)
                            .FindNode(x.Location.SourceSpan, getInnermostNodeForTie: false,
                                findInsideTrivia: false))));

            // Declarations belong to the document of their own tree, which for a partial class can
            // be another file, and merge into the same group as usages found there, so each
            // document gets exactly one change model.
            var models = await usages
                .Concat(declarations.Select(x => (Document: Solution.GetDocument(x?.SyntaxTree) ?? Document, Node: x)))
                .Where(x => x.Node != null)
                .GroupBy(x => x.Document)
                .ToDictionary(x => x.Key, x => x.Select(n => n.Node).ToList())
                .Select(x => CreateDocumentChangeModelAsync(x, cancellationToken))
                .WhenAllAsync()
                .ConfigureAwait(false);

            // Example: a parameter stored in a field used in files A and B gives two models, A
            // with the parameter, field and its usages, B with its usages only.
            return models.ToList();
        }

        protected virtual async Task<SyntaxNodeChangeModel> GetUsingChangeModel(Document document,
            CancellationToken cancellationToken)
        {
            // The default adds no extra change; the null is dropped in
            // CreateDocumentChangeModelAsync.
            return await Task.FromResult((SyntaxNodeChangeModel)null);
        }

        private async Task<DocumentChangeModel> CreateDocumentChangeModelAsync(
            KeyValuePair<Document, List<SyntaxNode>> documentNodes, CancellationToken cancellationToken)
        {
            // Called once per document group, so an override adds at most one change per document.
            var usingChangeModel = await GetUsingChangeModel(documentNodes.Key, cancellationToken)
                .ConfigureAwait(false);

            // Nodes is a deferred query, so each enumeration creates fresh SyntaxNodeChangeModel
            // objects.
            return new DocumentChangeModel
            {
                Document = documentNodes.Key,
                Nodes = documentNodes.Value
                    .Select(n => new SyntaxNodeChangeModel { OriginalNode = n })
                    .Append(usingChangeModel)
                    .Where(n => n != null)
            };
        }

        protected abstract SyntaxNode FindChangedNode(SyntaxNode node);

        private async Task<DeclarationsAndReferencesModel> GetParameterReferencesAsync(SyntaxNode node,
            Solution solution,
            SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var knownNodes = new List<SyntaxNode>();

            // Any other node kind contributes nothing, so mixed input is filtered here.
            if (!(node is ParameterSyntax parameter))
            {
                return new DeclarationsAndReferencesModel(knownNodes, new List<ReferencedSymbol>());
            }

            // The parameter's declaration is resolved from its enclosing constructor, since
            // GetInitializedDeclaration works from that constructor.
            var constructor = parameter.FindFirstParent<ConstructorDeclarationSyntax>(3);

            var declarationSymbol = constructor.GetInitializedDeclaration(parameter, semanticModel, cancellationToken);

            // A member with no source declaration, or no member at all, means nothing to rewrite,
            // not even the parameter itself.
            if (declarationSymbol == null || !declarationSymbol.DeclaringSyntaxReferences.Any())
            {
                return new DeclarationsAndReferencesModel(knownNodes, new List<ReferencedSymbol>());
            }

            // The parameter is recorded only after a member is found, and only the member's first
            // declaring reference is used.
            knownNodes.Add(node);
            var declaration =
                await declarationSymbol.DeclaringSyntaxReferences[0].GetSyntaxAsync(cancellationToken)
                    .ConfigureAwait(false);

            knownNodes.Add(FindChangedNode(declaration));

            var references = await SymbolFinder
                .FindReferencesAsync(declarationSymbol, solution, cancellationToken)
                .ConfigureAwait(false);

            return new DeclarationsAndReferencesModel(knownNodes, references);
        }
    }
}
