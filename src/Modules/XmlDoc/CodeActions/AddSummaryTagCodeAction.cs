using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    /// <summary>
    /// Действие кода для добавления XMLDOC-тега "summary".
    /// </summary>
    public class AddSummaryTagCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly MemberDeclarationSyntax _member;
        private readonly NodesDocumentationService _documentationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSummaryTagCodeAction"/> class.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="member">Элемент.</param>
        /// <param name="textProvider">Поставщик текста.</param>
        /// <param name="title">Заголовок.</param>
        public AddSummaryTagCodeAction(
            Document document,
            MemberDeclarationSyntax member,
            DocumentationTextProvider textProvider,
            string title)
        {
            _document = document;
            _member = member;
            // The service is built once per action around the given text provider, so all texts
            // come from that provider.
            _documentationService = new NodesDocumentationService(textProvider);
            Title = title;
        }

        /// <summary>
        /// Gets заголовок.
        /// </summary>
        public override string Title { get; }

        /// <summary>
        /// Gets ключ эквивалентности.
        /// </summary>
        public override string EquivalenceKey => Title;

        /// <summary>
        /// Получить измененный документ.
        /// </summary>
        /// <param name="cancellationToken">Токен отмены.</param>
        /// <returns>Измененный документ.</returns>
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            // A null result means nothing could be documented, and the original document is
            // returned unchanged.
            var documentedMember = _documentationService.GetDocumentedNode(_member, semanticModel!, cancellationToken);

            if (documentedMember == null)
            {
                return _document;
            }

            return await _document.ReplaceNode(_member, documentedMember, cancellationToken);
        }
    }
}
