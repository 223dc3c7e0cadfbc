/*
 * Reports X.GetAwaiter().GetResult() chains made inside methods whose type IsTask judges to be a
 * task. Only IsDesiredNode does work, and GetNodes yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    /// <summary>
    /// Класс для парсинга 'GetAwaiter().GetResult()' выражений.
    /// </summary>
    public class GetAwaiterResultParser : ISyntaxNodesParser
    {
        private const string GetResultMethodName = "GetResult";

        private const string GetAwaiterMethodName = "GetAwaiter";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Matches the shape by syntax alone: the GetResult call's target must be a member
            // access on another invocation.
            if(!(node is InvocationExpressionSyntax invocationGetResult) ||
               !(invocationGetResult.Expression is MemberAccessExpressionSyntax memberAccess)
               || !(memberAccess.Expression is InvocationExpressionSyntax invocationGetAwaiter))
                return false;

            // After the shape test, both method names are checked through IsInvokeMethod.
            if(!invocationGetResult.IsInvokeMethod(GetResultMethodName) ||
               (!invocationGetAwaiter.IsInvokeMethod(GetAwaiterMethodName)))
                return false;

            // For example, Load().GetAwaiter().GetResult() inside async Task RunAsync() is
            // reported, but the same line inside void Run() is not.
            var methodSyntax = invocationGetResult.FindFirstParent<MethodDeclarationSyntax>();
            var returnType = methodSyntax?.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken)?.GetSymbolType();
            return returnType.IsTask(semanticModel);
        }
    }
}
