/*
 * Rewrites a Serilog level-check call so that its argument names the matching Microsoft LogLevel
 * member, keeping the same receiver and method name.
 */
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions.NodeModifiers;

public class LoggerInvocationModifier: ISyntaxNodeModifier
{
    public SyntaxNode ChangeNode(SyntaxNode originalNode)
    {
        if (originalNode is not InvocationExpressionSyntax invocation)
        {
            return originalNode;
        }
        
        if (!invocation.IsLogLevelCheckInvocation())
        {
            return originalNode;
        }
        
        var memberAccess = (MemberAccessExpressionSyntax)invocation.Expression;
        var logLevel = GetNewLogLevelArgument(invocation);
        var logLevelArgumentList = ArgumentList(SingletonSeparatedList(Argument(IdentifierName(logLevel))));

        return InvocationExpression(memberAccess, logLevelArgumentList);
    }

    /// <summary>
    /// Works on the argument's source text. LogEventLevel.Fatal loses "Event" to become
    /// LogLevel.Fatal, then LogLevel.Critical, and LogEventLevel.Verbose ends as LogLevel.Trace.
    /// Every occurrence of each word is replaced. Arguments after the first are not carried into
    /// the new call.
    /// </summary>
    private static string GetNewLogLevelArgument(InvocationExpressionSyntax invocation) =>
        invocation.ArgumentList.Arguments.First().ToString().Replace("Event", string.Empty)
            .Replace("Fatal", "Critical")
            .Replace("Verbose", "Trace");
}
