/*
 * Code action that rewrites one node to use an injected service instance and, when needed, adds
 * that service to the enclosing type. It looks for an existing member of SearchingFieldTypeName,
 * picks an instance name, and replaces Node with the subclass's GetChangedNode result. Only when
 * no such member existed and the node sits inside a named type does it inject the service and add
 * AdditionalNamespace as a using directive. Whenever no name or no replacement node comes back,
 * the document is returned unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Abstractions.CodeActions
{
    public abstract class AbstractServiceInjectionCodeAction<TNode> : CodeAction where TNode : SyntaxNode
    {
        /// <summary>
        /// Must belong to this document's syntax tree, since it is replaced within the unit read
        /// from _document.
        /// </summary>
        protected readonly TNode Node;
        private readonly Document _document;


        protected AbstractServiceInjectionCodeAction([NotNull] Document document, [NotNull] TNode node,
            [NotNull] string title)
        {
            _document = document;
            Node = node;
            Title = title;
            EquivalenceKey = title;
        }
        
        public override string Title { get; }

        public override string EquivalenceKey { get; }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);

            // A non-null result means the type already has the service, so injection is skipped
            // further down.
            var declarationSyntax = unit.FindExistingDeclaration(SearchingFieldTypeName);

            var instanceName = await GetInstanceName(unit, declarationSyntax, cancellationToken)
                .ConfigureAwait(false);

            // An empty name aborts the action with the original document.
            if (string.IsNullOrEmpty(instanceName))
            {
                return _document;
            }

            var changedNode = GetChangedNode(instanceName);

            if (changedNode == null)
            {
                return _document;
            }

            // Replacement comes before injection: injection returns a new tree of which Node is no
            // longer part, so it could not be found afterwards.
            var newUnit = unit.ReplaceNode(Node, changedNode);

            // The type name is read from the original tree, so it is still the one that declares
            // Node.
            var typeName = Node.FindFirstParent<BaseTypeDeclarationSyntax>()?.Identifier.ValueText;

            if (declarationSyntax != null || string.IsNullOrEmpty(typeName))
            {
                // An existing member or a missing enclosing type leaves only the node replacement.
                return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
            }

            newUnit = InjectService(newUnit, typeName, instanceName);

            newUnit = newUnit.AddUsingDirectives(AdditionalNamespace);

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }
        
        protected abstract string SearchingFieldTypeName { get; }

        protected abstract string InjectingTypeName { get; }

        protected abstract string AdditionalNamespace { get; }

        protected abstract string SummaryText { get; }

        protected abstract string FieldName { get; }

        protected abstract SyntaxNode GetChangedNode(string instanceName);

        private async Task<string> GetInstanceName(SyntaxNode unit, MemberDeclarationSyntax declarationSyntax,
            CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // The existing declaration is passed along so the naming service can take the name
            // from it or pick a new name.
            return UniqueNamingService.GetMemberInstanceName(unit, declarationSyntax, semanticModel, InjectingTypeName,
                FieldName);
        }

        private CompilationUnitSyntax InjectService(CompilationUnitSyntax unit, string typeName,
            string instanceName)
        {
            var service = new ObjectInjectionService(unit, typeName, InjectingTypeName, instanceName, SummaryText);

            return service.Inject();
        }
    }
}
