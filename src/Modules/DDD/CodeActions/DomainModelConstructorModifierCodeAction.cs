/*
 * Makes an existing domain model constructor private. It loads the compilation unit, replaces the
 * stored constructor node with a copy whose modifiers drop public and begin with private, and
 * writes the new unit back to the document.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    /// <inheritdoc />
    public class DomainModelConstructorModifierCodeAction : CodeAction
    {
        /// <summary>
        /// The constructor to rewrite. ReplaceNode finds it by node identity, so it must belong to
        /// the tree of _document.
        /// </summary>
        private readonly ConstructorDeclarationSyntax _constructor;

        private readonly Document _document;

        /// <inheritdoc />
        public DomainModelConstructorModifierCodeAction(Document document, ConstructorDeclarationSyntax constructor, string title)
        {
            _document = document;
            _constructor = constructor;
            Title = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);

            var newUnit = unit.ReplaceNode(_constructor, GetNewConstructor());
            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Only public is dropped, and the other modifiers keep their order after private: public
        /// becomes private, and protected becomes private protected. Trivia is copied from the old
        /// constructor so its comments and indentation stay.
        /// </summary>
        private ConstructorDeclarationSyntax GetNewConstructor()
            => _constructor.WithModifiers(SyntaxFactory.TokenList(_constructor.Modifiers
                    .Where(x => x.Kind() != SyntaxKind.PublicKeyword)
                    .Prepend(SyntaxFactory.Token(SyntaxKind.PrivateKeyword))))
                .WithTriviaFrom(_constructor);
    }
}
