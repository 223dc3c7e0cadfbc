/*
 * Rewrites the documentation comment of a type declaration so that every empty inheritdoc element
 * is rebuilt with a cref pointing to the type's base. GetChangedDocumentAsync resolves the
 * declared symbol and gathers its base types. Only when exactly one base type is found does it
 * build a cref text; otherwise the text is empty. Each documentation node then goes through
 * GetReplacedXmlNodes. The rebuilt nodes become the declaration's new leading trivia, and the
 * document is returned unchanged if no symbol can be resolved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    /// <summary>
    /// Действие кода для добавления XMLDOC-тега "inheritdoc" с указанием CREF-атрибута.
    /// <remarks>
    /// Файл 'RetlConverterExpressionMap.Builder.cs':
    /// <code>
    /// /// &lt;summary&gt;
    /// /// Построитель этого формата выражений.
    /// /// &lt;inheritdoc /&gt;
    /// /// &lt;/summary&gt;
    /// </code>
    /// </remarks>
    /// <remarks>
    /// Файл 'RetlConverterExpressionMap.cs':
    /// <code>
    /// /// &lt;summary&gt;
    /// /// Построитель этого формата выражений.
    /// /// &lt;inheritdoc cref="RetlConverterExpressionMap{TParameters}"/&gt;
    /// /// &lt;/summary&gt;
    /// </code>
    /// </remarks>
    /// </summary>
    public class AddInheritDocCrefCodeAction : CodeAction
    {
        /// <summary>
        /// Matched against the element name with case-sensitive Equals, so a differently cased tag
        /// is left as it is.
        /// </summary>
        private const string InheritDocTagName = "inheritdoc";
        private readonly Document _document;
        /// <summary>
        /// The same node is used for GetDeclaredSymbol and as the node to replace, so it should
        /// come from _document's syntax tree.
        /// </summary>
        private readonly TypeDeclarationSyntax _typeDeclaration;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInheritDocCrefCodeAction"/> class.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="typeDeclaration">Объявление типа.</param>
        /// <param name="title">Заголовок.</param>
        public AddInheritDocCrefCodeAction(Document document, TypeDeclarationSyntax typeDeclaration, string title)
        {
            _document = document;
            _typeDeclaration = typeDeclaration;
            Title = title;
        }
        
        /// <summary>
        /// Gets получить заголовок.
        /// </summary>
        public override string Title { get; }

        /// <summary>
        /// Gets получить ключ эквивалентности.
        /// </summary>
        public override string EquivalenceKey => Title;

        /// <summary>
        /// Получить изменённый документ.
        /// </summary>
        /// <param name="cancellationToken">Токен отмены.</param>
        /// <returns>Документ.</returns>
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var model = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var typeSymbol = model?.GetDeclaredSymbol(_typeDeclaration, cancellationToken);

            // This covers both a missing semantic model and a declaration with no symbol.
            if (typeSymbol == null)
            {
                return _document;
            }
            
            var baseTypes = typeSymbol.GetAllBaseTypes().ToList();
            // Exactly one base type with type argument TParameters gives
            // "RetlConverterExpressionMap<TParameters>"; zero or two or more base types give an
            // empty cref text.
            var crefText = baseTypes.Count == 1 ? GetCrefText(baseTypes.First()) : string.Empty;
            var xmlNodes = _typeDeclaration.GetDocumentationsXmlNodes().Select(
                node => GetReplacedXmlNodes(node, crefText));

            // WithLeadingTrivia swaps the entire leading trivia list for the single rebuilt
            // documentation trivia.
            return await _document.ReplaceNode(
                _typeDeclaration,
                _typeDeclaration.WithLeadingTrivia(CreateTrivia(xmlNodes)),
                cancellationToken);
        }
        
        private static SyntaxTrivia CreateTrivia(IEnumerable<XmlNodeSyntax> xmlNodes) 
            => SyntaxFactory.Trivia(SyntaxFactory.DocumentationCommentTrivia(SyntaxKind.SingleLineDocumentationCommentTrivia, SyntaxFactory.List(xmlNodes)));
        
        private static XmlNodeSyntax GetReplacedXmlNodes(XmlNodeSyntax node, string crefText)
        {
            // Only self-closing inheritdoc elements are rebuilt; an element with content, or any
            // other node, is returned untouched.
            if (node is XmlEmptyElementSyntax empty && empty.Name.ToString().Equals(InheritDocTagName))
            {
                // The new element is built from text alone, so attributes already on the old tag
                // are not carried over.
                return SyntaxFactory.XmlEmptyElement(InterpolationConstants.InheritdocText(isExplicit: true, crefText: crefText));
            }

            return node;
        }

        private static string GetCrefText(INamedTypeSymbol typeSymbol)
        {
            var genericText = GetGenericText(typeSymbol);
            return string.IsNullOrEmpty(genericText)
                ? typeSymbol.Name 
                : typeSymbol.Name + "<" + genericText + ">";
        }
        
        /// <summary>
        /// Type arguments are written by their symbol Name, so Dictionary&lt;TKey, TValue&gt;
        /// yields "TKey, TValue", and a base built on int yields "Int32". A non-generic type has no
        /// arguments and yields an empty string, which makes GetCrefText use the bare name.
        /// </summary>
        private static string GetGenericText(INamedTypeSymbol typeSymbol)
            => typeSymbol != null ? string.Join(", ", typeSymbol.TypeArguments.Select(x => x.Name)) : string.Empty;
    }
}
