/*
 * Finds return statements in async methods that hand back a task built from a variable declared in
 * a using declaration or a using statement. The returned expression is reduced to its leftmost
 * identifier, which is resolved to a symbol, and the whole expression's type must be a task. The
 * symbol's declaration is then checked for an enclosing using. When the declaration is a plain
 * variable, its initializer is followed the same way. IsDesiredNode runs this check, and GetNodes
 * repeats the lookup to return the statement together with the declaration it found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Tasks.Parsers
{
    public class ReturnDisposableTaskParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            if (!IsDesiredNode(node, semanticModel, cancellationToken))
                return Enumerable.Empty<SyntaxNode>();

            var returnStatement = (ReturnStatementSyntax) node;
            // The return statement always comes first, and the declaration, when one is found,
            // comes second.
            var nodes = new List<SyntaxNode> {returnStatement};
            var disposableNode = GetUsingStatement(returnStatement, semanticModel, cancellationToken);

            if (disposableNode is not null)
                nodes.Add(disposableNode);

            return nodes;
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // InAsyncMethod looks at the nearest enclosing method declaration, so a return inside
            // a lambda or a local function is judged by that outer method.
            if (node is not ReturnStatementSyntax returnStatement || !InAsyncMethod(returnStatement, semanticModel, cancellationToken))
                return false;

            var taskSymbol = GetTaskSymbol(returnStatement.Expression, semanticModel, cancellationToken);

            return taskSymbol is not null &&
                   GetDisposableDeclaredNode(taskSymbol, semanticModel, cancellationToken) is not null;
        }

        private static SyntaxNode? GetUsingStatement(ReturnStatementSyntax? returnStatement,
            SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var symbol = GetTaskSymbol(returnStatement?.Expression!, semanticModel, cancellationToken);
            return GetDisposableDeclaredNode(symbol!, semanticModel, cancellationToken);
        }

        /// <summary>
        /// When the symbol's declaration sits inside a using, this returns that declaration itself,
        /// not the using construct. Otherwise it recursively follows a variable's initializer.
        /// </summary>
        private static SyntaxNode? GetDisposableDeclaredNode(ISymbol symbol, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var declaringSyntax = GetDeclaringSyntax(symbol, cancellationToken);
            if (declaringSyntax is null) return null;

            var possibleDisposableMember = GetDisposableDeclaration(declaringSyntax);

            if (possibleDisposableMember is not null)
                return declaringSyntax;

            if (declaringSyntax is not VariableDeclaratorSyntax variableDeclarator) return null;

            // Example: in `using var s = Open(); var t = s.ReadAsync(b); return t;` the declarator
            // of t has no using, so its initializer s.ReadAsync(b) resolves to s. The declarator
            // of s sits in a using declaration and is returned.
            var variableTaskSymbol = GetTaskSymbol(variableDeclarator.Initializer?.Value!, semanticModel,
                cancellationToken);

            if (variableTaskSymbol is not null &&
                GetDisposableDeclaredNode(variableTaskSymbol, semanticModel, cancellationToken) is SyntaxNode disposableNode)
                return disposableNode;

            return null;
        }

        /// <summary>
        /// Only the first declaring reference is used, and symbols that come from metadata have
        /// none, which gives null.
        /// </summary>
        private static SyntaxNode? GetDeclaringSyntax(ISymbol symbol, CancellationToken cancellationToken) =>
            symbol?.DeclaringSyntaxReferences.FirstOrDefault()?.GetSyntax(cancellationToken);

        private static SyntaxNode? GetDisposableDeclaration(SyntaxNode declaration)
        {
            // A declarator's parents are a VariableDeclarationSyntax and then the
            // LocalDeclarationStatementSyntax, which carries the using keyword in `using var x =
            // ...;`.
            var declarationStatement = declaration.FindFirstParent<LocalDeclarationStatementSyntax>(3);

            if (declarationStatement is not null && declarationStatement.UsingKeyword != default)
                return declarationStatement;

            // Covers `using (var x = ...) { }`, where the variable declaration hangs directly
            // under the UsingStatementSyntax.
            return declaration.FindFirstParent<UsingStatementSyntax>(3);
        }

        private static ISymbol? GetTaskSymbol(ExpressionSyntax expression, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // An awaited expression is not a task being returned, so `return await t;` never
            // matches.
            if (expression is null or AwaitExpressionSyntax)
                return null;

            var symbol = GetExpressionIdentifierSymbol(expression, semanticModel, cancellationToken);

            if (symbol is null) return null;

            // The type checked is that of the whole expression, not of the identifier. In `return
            // s.ReadAsync(b);` the identifier is s, while the type tested is the result of the
            // call.
            var typeInfo = semanticModel.GetTypeInfo(expression, cancellationToken);

            return typeInfo.Type.IsTask(semanticModel) ? symbol : null;
        }

        private static ISymbol? GetExpressionIdentifierSymbol(ExpressionSyntax expression, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var identifier = GetExpressionIdentifier(expression);

            return identifier is null
                ? null
                : semanticModel.GetSymbolInfo(identifier, cancellationToken).Symbol;
        }

        /// <summary>
        /// Walks left through calls and member accesses to the leftmost identifier, so `a.b.Run()`
        /// gives a. Any other shape, such as this.x, a literal or an element access, yields null.
        /// </summary>
        private static IdentifierNameSyntax? GetExpressionIdentifier(ExpressionSyntax expression) => expression switch
        {
            IdentifierNameSyntax identifier => identifier,
            InvocationExpressionSyntax invocation => GetExpressionIdentifier(invocation.Expression),
            MemberAccessExpressionSyntax memberAccess => GetExpressionIdentifier(memberAccess.Expression),
            _ => null
        };

        private static bool InAsyncMethod(SyntaxNode returnStatement, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var method = returnStatement.FindFirstParent<MethodDeclarationSyntax>();
            return method is not null && method.IsAsync(semanticModel, cancellationToken);
        }
    }
}
