using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.Tasks.CodeActions
{
    /// <summary>
    /// Code action that adds await in front of a returned expression.
    /// </summary>
    public class ReturnDisposableTaskCodeAction : CodeAction
    {
        /// <summary>
        /// Stores the return statement to rewrite; the document is expected to be non-null.
        /// </summary>
        public ReturnDisposableTaskCodeAction([NotNull] Document document, ReturnStatementSyntax returnStatement, string title)
        {
            _document = document;
            _returnStatement = returnStatement;

            Title = title;
        }

        public override string EquivalenceKey => Title;

        public override string Title { get; }

        private static ReturnStatementSyntax AddAwaitToReturnExpression(ReturnStatementSyntax returnStatement)
        {
            // Example: return task; becomes return await task; while the rest of the statement is
            // kept.
            return returnStatement.WithExpression(SyntaxFactory.AwaitExpression(returnStatement.Expression));
        }

        private readonly Document _document;
        private readonly ReturnStatementSyntax _returnStatement;
    }
}
