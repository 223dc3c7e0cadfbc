/*
 * Makes the setters of a domain model's flagged properties private.
 * DomainModelsPropertyAccessorsParser is run again on the given property to get the property nodes
 * to fix. Their set accessors are collected, the private keyword is put in front of each one's
 * modifiers in a single ReplaceNodes pass over the compilation unit, and the edited unit replaces
 * the old one.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    public class DomainModelsPropertyCodeAction : CodeAction
    {
        /// <summary>
        /// A fresh parser per action, so the fix picks nodes with the same rules as
        /// DomainModelsPropertyAnalyzer.
        /// </summary>
        private readonly ISyntaxNodesParser _parser = new DomainModelsPropertyAccessorsParser();
        private readonly PropertyDeclarationSyntax _propertyDeclaration;
        private readonly Document _document;

        public DomainModelsPropertyCodeAction(Document document, PropertyDeclarationSyntax propertyDeclaration, string title)
        {
            _document = document;
            Title = title;
            _propertyDeclaration = propertyDeclaration;
        }

        public override string Title { get; }
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var nodes = _parser.GetNodes(_propertyDeclaration, semanticModel, cancellationToken).OfType<PropertyDeclarationSyntax>();
            var setters = nodes
                .SelectMany(x => x.AccessorList.Accessors)
                .Where(x => x.IsKind(SyntaxKind.SetAccessorDeclaration))
                .ToList();
            // Prepend keeps the accessor's existing modifiers after the new keyword: a plain set;
            // becomes private set;.
            var newUnit = unit.ReplaceNodes(setters, (setter, _) => setter
                .WithModifiers(SyntaxFactory.TokenList(setter.Modifiers.Prepend(SyntaxFactory.Token(SyntaxKind.PrivateKeyword)))));
            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }
    }
}
