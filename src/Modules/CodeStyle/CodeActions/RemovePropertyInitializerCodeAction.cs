/*
 * Code action behind the NORRADOR03007 fix: it rewrites the flagged property declaration without
 * its initializer. For example, public required int X { get; init; } = 5; becomes public required
 * int X { get; init; }.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.CodeActions
{
    public class RemovePropertyInitializerCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly PropertyDeclarationSyntax _property;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public RemovePropertyInitializerCodeAction(Document document, PropertyDeclarationSyntax property, string title)
        {
            _document = document;
            _property = property;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            return await _document.ReplaceNode(_property, RemovePropertyInitializer(_property), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Update receives every part unchanged except the initializer, set to null, and the
        /// semicolon, set to a None token. The semicolon only ends the initializer, because a
        /// property with an initializer has an accessor list and no expression body. WithTriviaFrom
        /// copies the old leading and trailing trivia, so the line break that followed the removed
        /// semicolon is kept.
        /// </summary>
        private static PropertyDeclarationSyntax RemovePropertyInitializer(PropertyDeclarationSyntax property)
        {
            return property.Update(
                    property.AttributeLists,
                    property.Modifiers,
                    property.Type,
                    property.ExplicitInterfaceSpecifier,
                    property.Identifier,
                    property.AccessorList,
                    property.ExpressionBody,
                    null,
                    SyntaxFactory.Token(SyntaxKind.None))
                .WithTriviaFrom(property);
        }
    }
}
