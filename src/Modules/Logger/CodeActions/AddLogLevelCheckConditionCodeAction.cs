/*
 * Wraps a flagged logger call statement in an if that checks the matching log level, so
 * _logger.LogDebug(x); becomes if (_logger.IsEnabled(LogLevel.Debug)) { _logger.LogDebug(x); }.
 * The action holds the document and the statement it was built with. When the change is requested,
 * it derives the IsEnabled call from the invoked method's name and its receiver. It then builds
 * the if around a copy of the statement and swaps it in through the editor. When no check can be
 * derived, the document is left as it was.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Editing;
using Microsoft.CodeAnalysis.Formatting;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions
{
    public class AddLogLevelCheckConditionCodeAction : CodeAction
    {
        private const string CheckLogLevelMethodName = "IsEnabled";
        private const string LogLevelEnumName = "LogLevel";
        private readonly Document _document;

        private readonly ExpressionStatementSyntax _expression;

        public AddLogLevelCheckConditionCodeAction(Document document, ExpressionStatementSyntax expression, string title)
        {
            _document = document;
            _expression = expression;
            Title = title;
        }

        public override string Title { get; }
        /// <summary>
        /// Using the title as the equivalence key makes every action with the same title count as
        /// the same fix, for example when a fix is applied to all occurrences.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            return await _document.Change(editor =>
            {
                var expressionWithLogLevelCheck = GetExpressionWithLogLevelCheck(_expression);
                // A default result means the statement was not a call through a member access, and
                // then nothing is replaced.
                if (expressionWithLogLevelCheck != default)
                {
                    editor.ReplaceNode(_expression, expressionWithLogLevelCheck);
                }
            }, cancellationToken).ConfigureAwait(false);
        }

        private static SyntaxNode GetExpressionWithLogLevelCheck(ExpressionStatementSyntax expression)
        {
            var logLevelCheck = GetLogLevelCheckInvocation(expression);
            if (logLevelCheck == default)
            {
                return default;
            }

            // The body is a new statement built from the same expression, and it takes the
            // original statement's trivia so that comments and layout around it are kept.
            var block = SyntaxFactory.Block(SyntaxFactory.SingletonList((StatementSyntax) SyntaxFactory.ExpressionStatement(expression.Expression))).WithTriviaFrom(expression);
            // The formatter annotation lets the formatting pass lay out the new if and its braces.
            return SyntaxFactory.IfStatement(logLevelCheck, block).WithTriviaFrom(expression).WithAdditionalAnnotations(Formatter.Annotation);
        }

        private static InvocationExpressionSyntax GetLogLevelCheckInvocation(ExpressionStatementSyntax expression)
        {
            if (!(expression.Expression is InvocationExpressionSyntax invocationSyntax && invocationSyntax.Expression is MemberAccessExpressionSyntax logMemberAccess))
            {
                return default;
            }

            var invokedMethodName = logMemberAccess.Name.ToString();
            var invokedMethodVariableName = (logMemberAccess.Expression as IdentifierNameSyntax).Identifier.ValueText;
            if (string.IsNullOrEmpty(invokedMethodName) || string.IsNullOrEmpty(invokedMethodVariableName))
            {
                return default;
            }

            var expectedLogLevel = GetLogLevel(invokedMethodName);

            var isEnabledAccess = SyntaxFactoryHelper.SimpleMemberAccessExpression(invokedMethodVariableName, CheckLogLevelMethodName);
            var argumentList = SyntaxFactory.ArgumentList().AddArguments(SyntaxFactory.Argument(SyntaxFactoryHelper.SimpleMemberAccessExpression(LogLevelEnumName, expectedLogLevel)));
            return SyntaxFactory.InvocationExpression(isEnabledAccess, argumentList);
        }

        /// <summary>
        /// Every "Log" in the name is removed and "Fatal" becomes "Critical". So "LogInformation"
        /// gives "Information" and "LogFatal" gives "Critical", which is then used as the LogLevel
        /// member name.
        /// </summary>
        private static string GetLogLevel(string methodName) => methodName.Replace("Log", string.Empty).Replace("Fatal", "Critical");
    }
}
