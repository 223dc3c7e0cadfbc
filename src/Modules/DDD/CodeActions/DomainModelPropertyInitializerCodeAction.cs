/*
 * Adds a method to a domain model that either sets a property or adds an item to its collection
 * property, then documents that method. The method is inserted after the type's last member, and
 * the property's semantic type decides between an Add method and a Set method. The inserted node
 * has no symbol in the old compilation, so a second pass reloads the changed document, finds the
 * method again and attaches an XML comment. The comment is built with the documentation provider,
 * which is first pointed at the property's enclosing type.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    /// <inheritdoc />
    public class DomainModelPropertyInitializerCodeAction : CodeAction
    {
        private readonly PropertyDeclarationSyntax _property;

        private readonly Document _document;

        /// <summary>
        /// Supplies text for the XML comment. It is changed through SetParentType on each run,
        /// before AddMethodDocumentation reads it.
        /// </summary>
        private readonly DocumentationTextProvider _documentationProvider;

        /// <inheritdoc />
        public DomainModelPropertyInitializerCodeAction(
            Document document,
            PropertyDeclarationSyntax property,
            DocumentationTextProvider documentationProvider,
            string title)
        {
            _document = document;
            _property = property;
            Title = title;
            _documentationProvider = documentationProvider;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var typeDeclaration = _property.FindFirstParent<TypeDeclarationSyntax>();

            // A property outside any type gets no method, and the document comes back unchanged.
            if (typeDeclaration is null)
            {
                return _document;
            }

            // Must run before AddMethodDocumentation, which passes this provider on to the XML
            // comment helper.
            _documentationProvider.SetParentType(_property.FindFirstParent<BaseTypeDeclarationSyntax>());

            // The new method is placed after the type's own last member.
            var lastNode = typeDeclaration.Members.Last();

            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var typeSymbol = _property.GetSymbol<IPropertySymbol>(semanticModel, cancellationToken)
                ?.GetSymbolType();

            // If the property's symbol or type can't be resolved, typeSymbol is null and the Set
            // path is taken.
            var isCollection = typeSymbol != null && typeSymbol.IsGenericCollection();

            var initializerMethod = CreateInitializeMethod(typeSymbol, isCollection);

            var document = await _document.ReplaceNode(
                    unit,
                    unit.InsertNodesAfter(
                        lastNode,
                        new[]
                        {
                            initializerMethod
                        }),
                    cancellationToken)
                .ConfigureAwait(false);

            // The documentation pass takes the method name from the generated node, since lookups
            // in the new tree go by name.
            return await AddMethodDocumentation(document, initializerMethod.Identifier.ValueText, isCollection, cancellationToken).ConfigureAwait(false);
        }

        private MethodDeclarationSyntax CreateInitializeMethod(ISymbol typeSymbol, bool isCollection)
        {
            var propertyName = _property.Identifier.ValueText;
            // A collection name loses one trailing "s", so Books becomes Book before FirstToLower.
            // Other property names are only lowered.
            var localVariableName = isCollection && propertyName.EndsWith("s", StringComparison.Ordinal)
                ? propertyName.Substring(0, propertyName.Length - 1).FirstToLower()
                : propertyName.FirstToLower();

            // Name: AddBook or SetName
            var methodName = isCollection ? $"Add{localVariableName.FirstToUpper()}" : $"Set{localVariableName.FirstToUpper()}";

            // Type: Book or Name
            var typeName = isCollection ? typeSymbol.GetTypeArguments().FirstOrDefault()?.Name : _property.Type.GetFirstToken().Text;

            // Body: name = name; or Books.Add(book);
            ExpressionSyntax body = isCollection
                ? SyntaxFactory.IdentifierName(propertyName)
                    .CreateSimpleInvocation("Add")
                    .WithArgumentList(
                        SyntaxFactory.ArgumentList(
                            SyntaxFactory.SingletonSeparatedList(
                                SyntaxFactory.Argument(SyntaxFactory.IdentifierName(localVariableName)))))
                : SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName(propertyName),
                    SyntaxFactory.IdentifierName(localVariableName));

            // For a collection, typeName is the Name of the first type argument, or null if there
            // is none. Otherwise it is the text of the first token of the property's type syntax.
            return SyntaxFactoryHelper.PropertyInitializeMethod(body, methodName, typeName, localVariableName);
        }

        /// <summary>
        /// Second pass over the changed document: it reparses, resolves the new method's symbol and
        /// replaces the method's leading trivia with a generated XML comment. If any lookup fails,
        /// the document is returned without documentation.
        /// </summary>
        private async Task<Document> AddMethodDocumentation(Document document, string methodName, bool isCollection, CancellationToken cancellationToken)
        {
            var unit = await document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            if (unit is null)
            {
                return document;
            }

            // The property's type is found again by name in the new tree, and the method in it by
            // exact name.
            var typeName = _property.FindFirstParent<TypeDeclarationSyntax>()?.Identifier.ValueText;
            // Matching is by type name only, so the first type in the file with that name wins,
            // even a nested one.
            var typeDeclaration = unit.DescendantNodes().OfType<TypeDeclarationSyntax>()
                .FirstOrDefault(x => x.Identifier.ValueText.Equals(typeName, StringComparison.Ordinal));
            var oldMethod = typeDeclaration?
                .DescendantNodes().OfType<MethodDeclarationSyntax>()
                .FirstOrDefault(x => x.Identifier.ValueText.Equals(methodName, StringComparison.Ordinal));
            if (oldMethod is null)
            {
                return document;
            }

            var semanticModel = await document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            // This semantic model comes from the changed document, so the inserted method now has
            // a declared symbol.
            var methodSymbol = semanticModel.GetDeclaredSymbol(oldMethod, cancellationToken);

            if (methodSymbol is null)
            {
                return document;
            }

            // The summary text differs for collection and single-value properties, and it refers
            // to the property through a cref.
            var xmlCommentSummary = isCollection
                ? $"Добавление элемента в коллекцию <see cref=\"{_property.Identifier.ValueText}\" />"
                : $"Инициализация свойства <see cref=\"{_property.Identifier.ValueText}\" />";

            // WithLeadingTrivia replaces rather than appends, so any leading trivia the generated
            // method had gives way to the XML comment.
            var method = oldMethod.WithLeadingTrivia(SyntaxFactoryHelper.MethodXmlDocumentations(methodSymbol, true, xmlCommentSummary, _documentationProvider));

            return await document.ReplaceNode(
                    oldMethod,
                    method,
                    cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
