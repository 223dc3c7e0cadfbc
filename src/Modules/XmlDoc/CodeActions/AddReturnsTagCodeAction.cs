using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    /// <summary>
    /// Действие кода для добавления XMLDOC-тега "returns".
    /// </summary>
    public class AddReturnsTagCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly MethodDeclarationSyntax _method;
        private readonly DocumentationTextProvider _textProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddReturnsTagCodeAction"/> class.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="method">Метод.</param>
        /// <param name="textProvider">Поставщик текстов документации.</param>
        /// <param name="title">Заголовок.</param>
        public AddReturnsTagCodeAction(Document document, MethodDeclarationSyntax method, DocumentationTextProvider textProvider, string title)
        {
            _document = document;
            _method = method;
            _textProvider = textProvider;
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
        /// <returns>Задача с результатом - изменённым документом.</returns>
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // The model is assumed present; the helper receives it with the null check suppressed.
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var methodWithReturn = SyntaxFactoryHelper.AddReturnsTag(
                _method,
                semanticModel!,
                cancellationToken,
                _textProvider);

            // Only the method node is swapped, so the rest of the document stays as it was.
            return await _document.ReplaceNode(_method, methodWithReturn, cancellationToken).ConfigureAwait(false);
        }
    }
}
