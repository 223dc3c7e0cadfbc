/*
 * Replaces the expression of a return statement in a collection-returning method with a call that
 * yields an empty collection of the element type, either Enumerable.Empty<T>() or
 * Array.Empty<T>(). It also marks the method's return value with
 * System.Diagnostics.CodeAnalysis.NotNull. GetChangedDocumentAsync finds the enclosing method and
 * asks GetReturnExpression for the new expression. It edits the detached method through
 * AddReturnAttribute and only then replaces the method in the document. Both edits are made on the
 * method node first because _returnStatement can be found by reference only inside the original
 * method. The usings for System and System.Linq are added last.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Editing;

using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    [UsedImplicitly]
    public class EnumerableReturnNullCodeAction : CodeAction
    {
        private readonly Document                 _document;
        /// <summary>
        /// Must be a node of _document's tree: the enclosing method is searched from it, and it is
        /// replaced inside that method.
        /// </summary>
        private readonly ReturnStatementSyntax    _returnStatement;

        public EnumerableReturnNullCodeAction(Document document, ReturnStatementSyntax returnStatement, string title)
        {
            _document           = document;
            _returnStatement    = returnStatement;
            Title               = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Both edits below need the enclosing method node, since the return is rewritten
            // inside it and the attribute is added to it. Without one, the document comes back
            // unchanged.
            var method = _returnStatement.FindFirstParent<MethodDeclarationSyntax>();
            if (method == null)
                return _document;

            // When no element type is found this is null, and WithExpression(null) then leaves a
            // bare return; statement while the attribute is still added.
            var returnExpression = await GetReturnExpression(method, cancellationToken).ConfigureAwait(false);

            // заменяем возврат null в методе на созданное выражение
            var changedMethod = method.ReplaceNode(_returnStatement, _returnStatement.WithExpression(returnExpression));
            // The attribute goes onto the already changed copy, so both edits end up in the single
            // node passed to ReplaceNode below.
            changedMethod = AddReturnAttribute(changedMethod);

            // меняем текущий метод на новый в документе
            var document = await _document.ReplaceNode(method, changedMethod, cancellationToken).ConfigureAwait(false);

            // добавляем последние необходимые using: System для Array, System.Linq для Enumerable
            return await document.AddUsingsIfNotExist(cancellationToken, "System", "System.Linq").ConfigureAwait(false);
        }

        /// <summary>
        /// Skips a method only when one of its attribute lists reads exactly [return:
        /// System.Diagnostics.CodeAnalysis.NotNull], compared ordinally on the list's text. A
        /// shortened [return: NotNull], or a list holding other attributes as well, does not match,
        /// and another list is added.
        /// </summary>
        private static MethodDeclarationSyntax AddReturnAttribute(MethodDeclarationSyntax method)
        {
            if (method.AttributeLists.Any(x => x.ToString().Equals("[return: System.Diagnostics.CodeAnalysis.NotNull]", StringComparison.Ordinal)))
                return method;

            // Clearing the trivia first matters when the method has no attributes. In that case
            // its indentation and comments sit on the first modifier. Without the clear, they
            // would stay there after the new list becomes the first token, and the final
            // WithLeadingTrivia would put a second copy in front of the attribute.
            var leadingTrivia = method.GetLeadingTrivia();

            // перемещаем атрибуты после отступов.
            // Важно! Отступы нужно обязательно убрать у метода, чтобы они сдвинулись в атрибуты
            return method.WithLeadingTrivia(SyntaxTriviaList.Empty)
                         .WithAttributeLists(method.AttributeLists.Add(SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(
                                                                           SyntaxFactory.Attribute(SyntaxFactory.QualifiedName(
                                                                                                       SyntaxFactory.QualifiedName(
                                                                                                           SyntaxFactory.QualifiedName(
                                                                                                               SyntaxFactory.IdentifierName("System"),
                                                                                                               SyntaxFactory.IdentifierName("Diagnostics")),
                                                                                                           SyntaxFactory.IdentifierName("CodeAnalysis")),
                                                                                                       SyntaxFactory.IdentifierName("NotNull")))))
                                                                       .WithTarget(SyntaxFactory.AttributeTargetSpecifier(
                                                                                       SyntaxFactory.Token(SyntaxKind.ReturnKeyword)))))
                                                      .WithLeadingTrivia(leadingTrivia);
        }

        /// <summary>
        /// Gives Enumerable.Empty&lt;T&gt;() when the declared return type passes IsEnumerable and
        /// Array.Empty&lt;T&gt;() otherwise, with T taken from GetCollectionEntityType. An element
        /// type printed as Foo yields Enumerable.Empty&lt;Foo&gt;() or Array.Empty&lt;Foo&gt;().
        /// The type argument is the symbol's ToString() text wrapped in a single identifier name.
        /// </summary>
        private async Task<ExpressionSyntax?> GetReturnExpression(BaseMethodDeclarationSyntax method, CancellationToken cancellationToken)
        {
            // The model comes from the stored document, which still holds the unedited method, so
            // the return type is resolved on the original tree.
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // тип коллекции, которую указали как тип результирующего метода
            var typeSymbol = method.GetMethodReturnType(semanticModel, cancellationToken);

            // тип, который содержит коллекция
            var entityType = typeSymbol?.GetCollectionEntityType();
            // A null typeSymbol also ends up here through the ?. above, so typeSymbol is non-null
            // in the lines that follow.
            if (entityType == null)
                return null;

            var identifierName = typeSymbol.IsEnumerable()
                                     ? "Enumerable"
                                     : "Array";

            // The receiver is a bare Enumerable or Array identifier, so the call compiles only
            // with the System.Linq and System usings that GetChangedDocumentAsync adds at the end.
            return SyntaxFactory.InvocationExpression(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                                                                                           SyntaxFactory.IdentifierName(identifierName),
                                                                                           SyntaxFactory.GenericName(SyntaxFactory.Identifier("Empty"))
                                                                                                        .WithTypeArgumentList(SyntaxFactory.TypeArgumentList(
                                                                                                                                  SyntaxFactory
                                                                                                                                     .SingletonSeparatedList<
                                                                                                                                          TypeSyntax>(SyntaxFactory
                                                                                                                                                     .IdentifierName(entityType
                                                                                                                                                         .ToString())))
                                                                                                 )
                                                                ));
        }
    }
}
