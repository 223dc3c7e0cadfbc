/*
 * Finds logger call statements that run without a log level check, so they can be reported.
 * GetNodes walks every expression statement below a node and keeps those that IsDesiredNode
 * accepts. A statement is accepted when it is a call on a plain variable whose type the base class
 * accepts as a logger, its method is not ignored, and no enclosing if or earlier throwing guard
 * already checks it. The guard search collects candidate ifs, digs an IsEnabled-style call out of
 * each condition, and matches that call's receiver name and level against the logger call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Logger.Parsers.Enums;

namespace Norrador.Core.Analyzers.Modules.Logger.Parsers
{
    /// <summary>
    /// Класс, осуществляющий поиск выражений логгирования без проверки уровня логгирования
    /// </summary>
    public partial class LoggerUsageParser : LoggerParserBase, ISyntaxNodesParser
    {
        /// <summary>
        /// Calls to these method names are never reported, whatever their receiver.
        /// </summary>
        private readonly string[] _ignoredLoggerMethods = { "LogElasticResponse" };

        /// <summary>
        /// Passes LoggerInterfaceType.Microsoft to the base class, whose IsValidLogger does the
        /// type test.
        /// </summary>
        public LoggerUsageParser() : base(LoggerInterfaceType.Microsoft) { }

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // A null node yields an empty sequence, and the filter runs lazily as the result is
            // enumerated.
            return node?
                       .DescendantNodes()
                       .OfType<ExpressionStatementSyntax>()
                       .Where(x => IsDesiredNode(x, semanticModel, cancellationToken))
                   ?? Enumerable.Empty<SyntaxNode>();
        }

        /// <summary>
        /// Является ли текущий узел синтаксического дерева необходимым для диагностирования.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel = default, CancellationToken cancellationToken = default)
        {
            // Without a semantic model the receiver's type cannot be resolved, so with the default
            // argument every node is rejected.
            if (!(node is ExpressionStatementSyntax expression) || semanticModel == default)
            {
                return false;
            }

            var expressionMember = GetExpressionMember(expression);
            // Only a bare identifier receiver passes: _logger.LogDebug(x) does, but
            // this._logger.LogDebug(x) does not, since its receiver is itself a member access.
            if (!(expressionMember?.Expression is IdentifierNameSyntax identifier))
            {
                return false;
            }

            var typeInfo = semanticModel.GetTypeInfo(identifier, cancellationToken);
            if (!(typeInfo.Type is INamedTypeSymbol typeSymbol))
            {
                return false;
            }

            return IsMicrosoftLoggerType(typeSymbol)
                   && IsPermittedLoggerExpression(expression)
                   && !HasParentLogLevelCheckCondition(expression, semanticModel);
        }

        private bool IsMicrosoftLoggerType(ITypeSymbol typeSymbol) => IsValidLogger(typeSymbol);

        private static MemberAccessExpressionSyntax GetExpressionMember(ExpressionStatementSyntax expression)
        {
            if (!(expression?.Expression is InvocationExpressionSyntax invocationSyntax))
            {
                return default;
            }

            return invocationSyntax.Expression as MemberAccessExpressionSyntax;
        }

        private static bool HasParentLogLevelCheckCondition(ExpressionStatementSyntax expression, SemanticModel semanticModel)
        {
            var ifStatements = FindPossibleIfStatements(expression, semanticModel);
            foreach (var ifStatement in ifStatements)
            {
                var condition = GetLogLevelCheckInvocation(ifStatement?.Condition);
                if (condition == default)
                {
                    continue;
                }

                var member = GetExpressionMember(expression);
                if (member == default)
                {
                    continue;
                }

                var memberIdentifierName = GetMemberExpressionIdentifierName(member);
                if (memberIdentifierName == default)
                {
                    continue;
                }

                // The receiver of IsEnabled must have the same name as the logger call's receiver,
                // so a check on another logger variable does not count.
                var conditionIdentifierName = GetMemberExpressionIdentifierName((MemberAccessExpressionSyntax) condition.Expression);
                if (string.IsNullOrEmpty(conditionIdentifierName) || !memberIdentifierName.Equals(conditionIdentifierName))
                {
                    continue;
                }

                var methodInvokedName = member.Name.Identifier.ValueText;
                // The level is the text after the last dot of the first argument. For
                // _logger.IsEnabled(LogLevel.Debug) it is "Debug", and "LogDebug" ends with it, so
                // the call counts as guarded. A plain variable argument such as level gives
                // "level", which does not match LogDebug.
                var expectedMethod = condition.ArgumentList.Arguments.First().ToString().Split('.').Last();
                if (!string.IsNullOrEmpty(expectedMethod) && methodInvokedName.EndsWith(expectedMethod, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The if statements that may guard the call: those whose body holds it, and the throwing
        /// guard ifs that come before it in its block.
        /// </summary>
        private static IEnumerable<IfStatementSyntax> FindPossibleIfStatements(ExpressionStatementSyntax expression, SemanticModel semanticModel)
        {
            // Only ifs whose then-branch contains the call count, so a call in an else branch is
            // not treated as guarded by that if.
            var enclosingIfStatements = expression.FindParents<IfStatementSyntax>()
                .Where(ifStatement => ifStatement.Statement.Span.Contains(expression.Span));
            var block = expression.FindFirstParent<BlockSyntax>();

            // Throwing ifs count only if they end before the call starts, as with if
            // (!_logger.IsEnabled(LogLevel.Debug)) throw ...; placed above it.
            return block is null
                ? enclosingIfStatements
                : enclosingIfStatements.Concat(FindThrowingIfStatementsInBlock(block)
                    .Where(ifStatement => ifStatement.Span.End <= expression.SpanStart));
        }

        /// <summary>
        /// DescendantNodes also finds ifs nested deeper in the block, and the throw may sit
        /// anywhere inside the if's then-branch.
        /// </summary>
        private static IEnumerable<IfStatementSyntax> FindThrowingIfStatementsInBlock(SyntaxNode block)
        {
            return block
                .DescendantNodes()
                .OfType<IfStatementSyntax>()
                .Where(ifStatement => ifStatement.Statement.DescendantNodes().OfType<ThrowStatementSyntax>().Any());
        }

        private static string GetMemberExpressionIdentifierName(MemberAccessExpressionSyntax member)
        {
            // Returns null when the receiver is not a plain identifier.
            return !(member?.Expression is IdentifierNameSyntax identifierNameSyntax)
                ? default
                : identifierNameSyntax.Identifier.ValueText;
        }

        private bool IsPermittedLoggerExpression(ExpressionStatementSyntax expression)
        {
            var expressionMember = GetExpressionMember(expression);
            if (expressionMember == default)
            {
                return false;
            }

            var expressionMemberIdentifierName = expressionMember.Name.Identifier.ValueText;

            // This is an ordinal, case-sensitive match on the invoked method name only.
            return !_ignoredLoggerMethods.Contains(expressionMemberIdentifierName);
        }

        private static InvocationExpressionSyntax GetLogLevelCheckInvocation(SyntaxNode node)
        {
            // Searches the condition for the level check. A binary expression is searched on the
            // left side first, then the right, and a prefix operator such as ! is looked through,
            // so _flag && _logger.IsEnabled(LogLevel.Debug) yields the IsEnabled call.
            return node switch
            {
                InvocationExpressionSyntax invocation when invocation.IsLogLevelCheckInvocation() => invocation,
                BinaryExpressionSyntax binary => GetLogLevelCheckInvocation(binary.Left) ?? GetLogLevelCheckInvocation(binary.Right),
                PrefixUnaryExpressionSyntax prefixUnary => GetLogLevelCheckInvocation(prefixUnary.Operand),
                _ => default
            };
        }
    }
}
