/*
 * Rewrites a Serilog log call statement into the matching Microsoft.Extensions.Logging call on the
 * same instance, keeping the arguments and the surrounding trivia.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Modules.Logger.CodeActions.Utils;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions.NodeModifiers;

public class LoggerExpressionModifier : ISyntaxNodeModifier
{
    public SyntaxNode ChangeNode(SyntaxNode originalNode)
    {
        if (originalNode is not ExpressionStatementSyntax expression)
        {
            return originalNode;
        }

        // These casts require the statement to be a call of the form instance.Method(...) on a
        // simple identifier; any other shape throws InvalidCastException.
        var invocation = (InvocationExpressionSyntax)expression.Expression;
        var memberAccess = (MemberAccessExpressionSyntax)invocation.Expression;
        // The name text includes any generic arguments, so Information<int> matches no mapper key
        // and the method returns null.
        var serilogMethodName = memberAccess.Name.ToString();
        var instanceName = ((IdentifierNameSyntax)memberAccess.Expression).Identifier.ValueText;

        if (string.IsNullOrEmpty(serilogMethodName) || string.IsNullOrEmpty(instanceName))
        {
            return null;
        }

        // Example: _log.Fatal(ex, "x"); maps Fatal to LogCritical and becomes _log.LogCritical(ex,
        // "x");.
        var microsoftMethodName = LoggerMethodsMapper.Map(serilogMethodName);

        if (string.IsNullOrEmpty(microsoftMethodName))
        {
            return null;
        }

        var changedMemberAccess = MemberAccessExpression(
                memberAccess.Kind(),
                IdentifierName(instanceName),
                IdentifierName(microsoftMethodName))
            .WithTriviaFrom(memberAccess);
        
        var changedInvocation = InvocationExpression(changedMemberAccess, invocation.ArgumentList)
            .WithTriviaFrom(changedMemberAccess);

        // The rebuilt statement is reformatted with tab indentation and CRLF line endings.
        return ExpressionStatement(changedInvocation)
            .WithTriviaFrom(expression)
            .NormalizeWhitespace("\t", "\r\n");
    }
}
