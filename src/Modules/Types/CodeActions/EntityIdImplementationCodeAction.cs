/*
 * Code action that appends one interface, by its simple name, to a type declaration's base list,
 * and adds a using for Norrador.Core.DataModels.BaseModels so that the name can resolve. The
 * caller supplies the document, a declaration node from that document's tree, the title and the
 * interface name.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.Types.CodeActions
{
    /// <summary>
    /// Добавляет интерфейс в список базовых типов объявления
    /// </summary>
    public class EntityIdImplementationCodeAction
        : CodeAction
    {
        private readonly Document _document;
        /// <summary>
        /// Must be a node of _document's current syntax tree, because ReplaceNode looks for it by
        /// identity within that root.
        /// </summary>
        private readonly TypeDeclarationSyntax _typeDeclaration;
        private readonly string _interfaceName;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="document">Документ</param>
        public EntityIdImplementationCodeAction(
            Document document,
            TypeDeclarationSyntax typeDeclaration,
            string title,
            string interfaceName)
        {
            _document = document;
            _typeDeclaration = typeDeclaration;
            Title = title;
            _interfaceName = interfaceName;
        }

        public override string Title { get; }
        /// <summary>
        /// Equal titles give equal keys, so actions adding the same interface are treated as
        /// equivalent, for example by Fix All.
        /// </summary>
        public override string EquivalenceKey => Title;

        /// <summary>
        /// Готовит новый документ
        /// </summary>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <returns>Новый документ</returns>
        protected override async Task<Document> GetChangedDocumentAsync(
            CancellationToken cancellationToken)
        {
            var root = await _document
                .GetCompilationUnit(cancellationToken).ConfigureAwait(false);

            // A declaration with no base types gets an empty list, so the interface becomes its
            // only base type; otherwise it is appended after the existing ones.
            var baseList = _typeDeclaration.BaseList
                ?? SyntaxFactory.BaseList();
            var newTypeDeclaration = _typeDeclaration.WithBaseList(baseList
                .AddTypes(SyntaxFactory
                    .SimpleBaseType(SyntaxFactory
                        .IdentifierName(_interfaceName))));

            // The replacement has to happen on the original root before the using is added, since
            // adding the using yields a new tree in which _typeDeclaration would no longer be
            // found.
            var newRoot = root.ReplaceNode(_typeDeclaration, newTypeDeclaration);
            newRoot = newRoot.AddUsingDirectives("Norrador.Core.DataModels.BaseModels");
            // Swaps the whole root in the document, producing the changed document that the action
            // returns.
            return await _document
                .ReplaceNode(root, newRoot, cancellationToken).ConfigureAwait(false);
        }
    }
}
