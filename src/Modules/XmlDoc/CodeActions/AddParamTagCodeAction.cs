/*
 * Adds param tags to the documentation of the member that owns the chosen parameter. It finds the
 * nearest enclosing member and points the documentation provider at the enclosing type. It then
 * folds over all of that member's parameters, not just the chosen one, so each step adds to the
 * result of the previous step. The final member replaces the original node in the document.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    /// <summary>
    /// Действие кода для добавления XMLDOC-тега "param".
    /// </summary>
    public class AddParamTagCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly ParameterSyntax _parameter;
        /// <summary>
        /// SetParentType changes this provider inside GetChangedDocumentAsync before any tag text
        /// is requested from it.
        /// </summary>
        private readonly DocumentationTextProvider _documentationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddParamTagCodeAction"/> class.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="parameter">Параметр метода.</param>
        /// <param name="documentationProvider">Поставщик документации.</param>
        /// <param name="title">Заголовок.</param>
        public AddParamTagCodeAction(Document document, ParameterSyntax parameter, DocumentationTextProvider documentationProvider, string title)
        {
            _document = document;
            _parameter = parameter;
            _documentationProvider = documentationProvider;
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
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            // This is the nearest ancestor member; if there is none, the document is returned
            // unchanged below.
            var member = _parameter.FindFirstParent<MemberDeclarationSyntax>();

            if (member == null)
            {
                return _document;
            }
            
            // The type is set once, before the fold, so every AddParamTag call sees the same
            // enclosing type.
            _documentationProvider.SetParentType(member.FindFirstParent<BaseTypeDeclarationSyntax>());

            // The fold is seeded with the original member. For parameters (a, b), the member gains
            // a's tag and then b's tag on that result, while ReplaceNode still finds the original
            // member in the tree.
            var documentAddedMember = member.GetMemberParameters()
                .Aggregate(
                    member,
                    (current, parameter) => AddParamTag(current, parameter, semanticModel, cancellationToken));

            return await _document.ReplaceNode(member, documentAddedMember, cancellationToken).ConfigureAwait(false);
        }

        private MemberDeclarationSyntax AddParamTag(
            MemberDeclarationSyntax member,
            SyntaxNode parameter,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // The semantic model may be null here. A parameter whose symbol cannot be resolved is
            // skipped, and the member is passed on unchanged for that step.
            var parameterSymbol = parameter.GetSymbol<IParameterSymbol>(semanticModel, cancellationToken);

            return parameterSymbol == null ? member : member.AddParamTag(parameterSymbol, _documentationProvider);
        }
    }
}
