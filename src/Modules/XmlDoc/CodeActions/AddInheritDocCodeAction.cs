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
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    /// <summary>
    /// Действие кода для добавления XMLDOC-тега "inheritdoc".
    /// </summary>
    public partial class AddInheritDocCodeAction : CodeAction
    {
        /// <summary>
        /// Both fields capture the syntax as it was when the action was created; the change is
        /// computed against this snapshot.
        /// </summary>
        private readonly Document _document;
        private readonly MemberDeclarationSyntax _member;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInheritDocCodeAction"/> class.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="member">Элемент.</param>
        /// <param name="title">Заголовок.</param>
        public AddInheritDocCodeAction(Document document, MemberDeclarationSyntax member, string title)
        {
            _document = document;
            _member = member;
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
            // Matching tags are stripped first, then only elements with non-blank text survive;
            // each is prefixed by a new line and a triple slash so it lands on its own comment
            // line.
            var xmlNodes = _member.RemoveXmlDocTag(IsElementToRemove)
                .GetDocumentationsXmlNodes()
                .Where(x => x is XmlElementSyntax a && !string.IsNullOrWhiteSpace(a.GetTextDescription()))
                .SelectMany(x => new XmlNodeSyntax[] { SyntaxFactoryHelper.XmlNewLineText(), SyntaxFactoryHelper.TripleSlashTokens(), x })
                .Append(SyntaxFactoryHelper.XmlNewLineText())
                .ToList();

            // The inheritdoc tag goes first, ahead of the kept elements, so it opens the rebuilt
            // comment.
            xmlNodes.InsertRange(
                index: 0,
                new XmlNodeSyntax[]
                {
                    SyntaxFactoryHelper.TripleSlashTokens(),
                    SyntaxFactory.XmlEmptyElement(InterpolationConstants.InheritdocText(isExplicit: false, crefText: string.Empty)),
                });

            // The whole leading trivia is replaced, so any other trivia before the member is
            // dropped along with the old comment.
            return await _document.ReplaceNode(
                _member,
                _member.WithLeadingTrivia(
                    SyntaxFactory.Trivia(
                        SyntaxFactory.DocumentationCommentTrivia(
                            SyntaxKind.SingleLineDocumentationCommentTrivia, 
                            SyntaxFactory.List<XmlNodeSyntax>(xmlNodes)))),
                cancellationToken);
        }

        /// <summary>
        /// The summary is the tag that inheritdoc replaces; the last node is checked with null.
        /// </summary>
        private static bool IsElementToRemove(XmlNodeSyntax? node) => node.IsXmlElementWithName("summary");
    }
}
