/*
 * Adds a static method, named by the subclass through MethodName, to a domain model type and then
 * gives it XML documentation in a second pass. The first pass finds the model's constructor,
 * builds the method from that constructor's name and parameter list, and inserts it into the
 * compilation unit. The second pass reloads the changed document, finds the type and the new
 * method again by name, and builds documentation from the method's symbol. The shared
 * documentation provider must have SetParentType called before that second pass.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions.Abstractions
{
    public abstract class AbstractDomainModelMethodExistsCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly TypeDeclarationSyntax _domainModel;
        private readonly DocumentationTextProvider _documentationProvider;

        protected AbstractDomainModelMethodExistsCodeAction(Document document, TypeDeclarationSyntax domainModel, DocumentationTextProvider documentationProvider, string title)
        {
            _document = document;
            _domainModel = domainModel;
            Title = title;
            _documentationProvider = documentationProvider;
        }
        
        protected abstract string MethodName { get; }
        protected abstract string SummaryText { get; }

        public override string Title { get; }
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // The match is by name, so it takes the first constructor of the model in source
            // order. For Order(int id) followed by Order(int id, string name), the new method
            // takes (int id).
            var constructor = _domainModel.DescendantNodes()
                .OfType<ConstructorDeclarationSyntax>()
                .FirstOrDefault(x => x.Identifier.ValueText.Equals(_domainModel.Identifier.ValueText));
            // Without a constructor there is no parameter list to copy, so the action returns the
            // original document and makes no edit.
            if (constructor is null)
                return _document;
            // The method goes after the model's own last property, or after the constructor when
            // the model has no properties.
            var lastNode = _domainModel.Members
                .OfType<PropertyDeclarationSyntax>()
                .LastOrDefault()
                ?? (SyntaxNode)constructor;
            
            // This must run before AddMethodDocumentation, which reads the same provider when it
            // builds the summary.
            _documentationProvider.SetParentType(_domainModel);
            var method = SyntaxFactoryHelper.CreateMethod(constructor.Identifier.ValueText, MethodName, constructor.ParameterList);
            var document = await _document
                .ReplaceNode(unit, unit.InsertNodesAfter(lastNode, new MethodDeclarationSyntax[] {method}), cancellationToken)
                .ConfigureAwait(false);
            return await AddMethodDocumentation(document, cancellationToken).ConfigureAwait(false);
        }

        private async Task<Document> AddMethodDocumentation(Document document, CancellationToken cancellationToken)
        {
            var unit = await document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            if (unit is null)
                return document;
            
            // After the replacement, the old nodes belong to the previous tree, so both the type
            // and the method are looked up again by name in the new tree. This takes the first
            // type with the model's name and the first method in it named MethodName.
            var domainModel = unit.DescendantNodes().OfType<TypeDeclarationSyntax>().FirstOrDefault(x => x.Identifier.ValueText.Equals(_domainModel.Identifier.ValueText));
            var method = domainModel?.DescendantNodes().OfType<MethodDeclarationSyntax>().FirstOrDefault(x => x.Identifier.ValueText.Equals(MethodName));
            
            if (method is null)
                return document;

            var semanticModel = await document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var methodSymbol = semanticModel.GetDeclaredSymbol(method, cancellationToken);
            if (methodSymbol is null)
                return document;

            // WithLeadingTrivia replaces the method's existing leading trivia rather than adding
            // to it.
            var documentedMethod = method.WithLeadingTrivia(SyntaxFactoryHelper.MethodXmlDocumentations(methodSymbol, true, SummaryText, _documentationProvider));
            return await document.ReplaceNode(method, documentedMethod, cancellationToken).ConfigureAwait(false);
        }
    }
}
