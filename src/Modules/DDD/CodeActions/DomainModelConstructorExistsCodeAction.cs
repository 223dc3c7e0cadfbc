/*
 * Adds a private constructor to a domain model type, taking one parameter per property. On apply
 * it loads the compilation unit, builds the parameters, inserts the constructor before the first
 * property and swaps the new unit into the document.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    /// <inheritdoc />
    public class DomainModelConstructorExistsCodeAction : CodeAction
    {
        /// <summary>
        /// The type that receives the constructor. Its first property node is the insertion anchor,
        /// so the node has to come from the tree of _document.
        /// </summary>
        private readonly TypeDeclarationSyntax _domainModel;

        private readonly Document _document;

        /// <inheritdoc />
        public DomainModelConstructorExistsCodeAction(Document document, TypeDeclarationSyntax domainModel, string title)
        {
            _document = document;
            _domainModel = domainModel;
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

            // Every property of the type itself, not of its nested types, becomes a constructor
            // parameter in declaration order.
            var properties = _domainModel.Members.OfType<PropertyDeclarationSyntax>().ToList();
            // A type without properties gets no constructor, and the document is returned
            // unchanged.
            if (!properties.Any())
            {
                return _document;
            }

            // Each parameter name is the property name passed through FirstToLower. Its type is
            // the property's type syntax, reused as is.
            var parameters = properties.Select(x => SyntaxFactory.Parameter(SyntaxFactory.Identifier(x.Identifier.ValueText.FirstToLower()))
                .WithType(x.Type));

            // The constructor is private. The lambda, which upper-cases the first letter of a
            // name, is handed to the helper along with the parameters.
            var constructor = SyntaxFactoryHelper.Constructor(SyntaxKind.PrivateKeyword, _domainModel.Identifier.ValueText, parameters, name => name.FirstToUpper());

            // properties[0] exists because of the empty check above, so the constructor lands
            // ahead of the first property.
            var newUnit = unit.InsertNodesBefore(properties[0], new[] { constructor });

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }
    }
}
