/*
 * A code action that turns a blocking x.GetAwaiter().GetResult() call into await x within the
 * enclosing method. GetModifiedExpression peels the GetResult and GetAwaiter layers off down to
 * the innermost receiver, and GetChangedDocumentAsync wraps that receiver in an await expression,
 * swaps it into the method and then swaps the method into the document.
 */
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.CodeActions {
    public class ReplaceGetAwaiterResultInvocationCodeAction : CodeAction {
        private const string GetAwaiterMethodName = "GetAwaiter";
        private const string GetResultMethodName = "GetResult";
        private readonly InvocationExpressionSyntax _invocation;
        private readonly Document _document;
  
        public ReplaceGetAwaiterResultInvocationCodeAction(Document document, InvocationExpressionSyntax invocation, string title) {
            _document = document;
            Title = title;
            _invocation = invocation;
        }
        public override string Title {
            get;
        }
        public override string EquivalenceKey =>Title;
        protected override async System.Threading.Tasks.Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken) {
            // The nearest enclosing method declaration is the scope of the rewrite, and the whole
            // method node is then replaced in the document.
            var method = _invocation.Ancestors().OfType<MethodDeclarationSyntax>().FirstOrDefault();
            var awaitExpression = SyntaxFactory.AwaitExpression(GetModifiedExpression(_invocation));
            var newMethod = method.ReplaceNode(_invocation, awaitExpression);
            return await _document.ReplaceNode(method, newMethod, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Recursion alternates between invocations and member accesses. For
        /// task.GetAwaiter().GetResult(), the GetResult invocation gives the access .GetResult,
        /// which gives the invocation task.GetAwaiter(), then the access .GetAwaiter, and finally
        /// task, which falls through to default and is returned.
        /// </summary>
        private static ExpressionSyntax GetModifiedExpression(ExpressionSyntax expression) {
            switch (expression) {
                case InvocationExpressionSyntax invocationExpressionSyntax when invocationExpressionSyntax.IsInvokeMethod(GetResultMethodName) || invocationExpressionSyntax.IsInvokeMethod(GetAwaiterMethodName):
                    return GetModifiedExpression(invocationExpressionSyntax.Expression);
                case MemberAccessExpressionSyntax memberAccessExpressionSyntax when memberAccessExpressionSyntax.HasAnyNames(GetResultMethodName, GetAwaiterMethodName):
                    return GetModifiedExpression(memberAccessExpressionSyntax.Expression);
                default:
                    return expression;
            }
        }
    }
}
