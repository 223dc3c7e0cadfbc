/*
 * Adds a bare UsedImplicitly attribute to a type declaration and then ensures a
 * JetBrains.Annotations using directive exists so the short name resolves. The node is rebuilt in
 * GetChangedNode and swapped into the document. The using is added afterwards, on the updated
 * document.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Microsoft.CodeAnalysis.CSharp;

namespace Norrador.Core.Analyzers.Modules.Annotations.CodeActions
{
    public class AddUsedImplicitlyAttributeCodeAction : CodeAction
    {
        /// <summary>
        /// Written by short name; the namespace comes from the using added in
        /// GetChangedDocumentAsync.
        /// </summary>
        private const string UsedImplicitlyAttributeName = "UsedImplicitly";

        private readonly Document _document;
        private readonly TypeDeclarationSyntax _typeDeclaration;

        public override string Title { get; }
        public override string EquivalenceKey => Title;

        public AddUsedImplicitlyAttributeCodeAction(Document document, TypeDeclarationSyntax typeDeclaration, string title)
        {
            _document = document;
            _typeDeclaration = typeDeclaration;
            Title = title;
        }

        /// <summary>
        /// The replacement must happen first, since the using is added to the document returned by
        /// ReplaceNode.
        /// </summary>
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var updatedDocument = await _document.ReplaceNode(_typeDeclaration, GetChangedNode(), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            return await updatedDocument.AddUsingsIfNotExist(cancellationToken, "JetBrains.Annotations").ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The new attribute list is appended after existing lists. Trivia is stripped and restored
        /// so that doc comments and indentation stay above the whole declaration; this matters when
        /// the type had no attributes, because the new list then becomes the first token.
        /// </summary>
        private SyntaxNode GetChangedNode()
        {
            // No arguments are supplied, so the result is [UsedImplicitly].
            var attribute = SyntaxFactory.Attribute(SyntaxFactory.IdentifierName(UsedImplicitlyAttributeName));
            var attributes = _typeDeclaration.AttributeLists.Add(SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(attribute)));
            var originalLeadingTrivia = _typeDeclaration.GetLeadingTrivia();

            var changedTypeWithoutTrivia = _typeDeclaration
                .WithLeadingTrivia()
                .WithAttributeLists(attributes);

            return changedTypeWithoutTrivia.WithLeadingTrivia(originalLeadingTrivia);
        }
    }
}
