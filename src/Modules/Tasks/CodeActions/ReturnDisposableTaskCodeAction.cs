/*
 * Builds the fix on a copy of the enclosing method, editing the return statement first and the
 * modifiers second. The finished method is then swapped into the document in a single replacement.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Tasks.CodeActions
{
    public class ReturnDisposableTaskCodeAction : CodeAction
    {
        /// <summary>
        /// The document must not be null.
        /// </summary>
        public ReturnDisposableTaskCodeAction([NotNull] Document document, ReturnStatementSyntax returnStatement, string title)
        {
            _document = document;
            _returnStatement = returnStatement;

            Title = title;
        }

        public override string EquivalenceKey => Title;

        public override string Title { get; }

        /// <summary>
        /// Awaits the returned task, so the resource is disposed only after it completes, and makes
        /// the method async where it is not yet.
        /// </summary>
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Returns outside any method declaration, such as in a property accessor, leave the
            // document unchanged.
            var method = _returnStatement.FindFirstParent<MethodDeclarationSyntax>();
            if (method is null)
                return _document;

            // The return statement is swapped before the modifier is added, while it is still a
            // node of the original method tree.
            var changedMethod = method.ReplaceNode(_returnStatement, AddAwaitToReturnExpression(_returnStatement));
            // A method that is already async keeps its modifiers and only gains the await.
            if (!changedMethod.Modifiers.Any(SyntaxKind.AsyncKeyword))
                changedMethod = AddAsyncModifier(changedMethod);

            return await _document.ReplaceNode(method, changedMethod, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Without other modifiers the keyword takes over the return type's leading trivia, so the
        /// indentation stays in front of the declaration.
        /// </summary>
        private static MethodDeclarationSyntax AddAsyncModifier(MethodDeclarationSyntax method)
        {
            var asyncToken = SyntaxFactory.Token(SyntaxKind.AsyncKeyword).WithTrailingTrivia(SyntaxFactory.Space);
            // Example: public Task RunAsync() becomes public async Task RunAsync(); an indented
            // Task RunAsync() keeps its indentation in front of async.
            return method.Modifiers.Any()
                ? method.AddModifiers(asyncToken)
                : method.WithReturnType(method.ReturnType.WithoutLeadingTrivia())
                    .AddModifiers(asyncToken.WithLeadingTrivia(method.ReturnType.GetLeadingTrivia()));
        }

        private static ReturnStatementSyntax AddAwaitToReturnExpression(ReturnStatementSyntax returnStatement)
        {
            // Example: return stream.CopyToAsync(target); becomes return await
            // stream.CopyToAsync(target);.
            return returnStatement.WithExpression(SyntaxFactory.AwaitExpression(returnStatement.Expression));
        }

        private readonly Document _document;
        private readonly ReturnStatementSyntax _returnStatement;
    }
}
