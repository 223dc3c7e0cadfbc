/*
 * Flags a return null statement in a method whose declared return type is an array or an
 * enumerable type not marked nullable. Returns inside lambdas or local functions, accessors and
 * constructors are skipped, so only ordinary method bodies are examined.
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

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    public class EnumerableReturnNullParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<SyntaxNode>();
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Returns inside lambdas and local functions belong to them, not the enclosing method,
            // so they are ignored.
            if (node is not ReturnStatementSyntax returnStatement || returnStatement.FindFirstParent<LambdaExpressionSyntax>() is not null
                || returnStatement.FindFirstParent<LocalFunctionStatementSyntax>() is not null)
            {
                return false;
            }

            // Only a bare null literal matches, so return default, return (null) and
            // expression-bodied => null are not flagged.
            if (returnStatement.Expression is not LiteralExpressionSyntax literalExpression || !literalExpression.IsKind(SyntaxKind.NullLiteralExpression))
            {
                return false;
            }

            MethodDeclarationSyntax? method = returnStatement.FindFirstParent<MethodDeclarationSyntax>();
            // Accessors and constructors have no MethodDeclarationSyntax parent and are skipped.
            if (method is null)
            {
                return false;
            }

            // Any annotation other than Annotated counts, so int[] M() is flagged both with
            // nullable annotations enabled and in an oblivious context, while IEnumerable<int>?
            // M() is not.
            return method.GetMethodReturnType(semanticModel, cancellationToken) is { } returnType && returnType switch
            {
                IArrayTypeSymbol when returnType.NullableAnnotation != NullableAnnotation.Annotated => true,
                INamedTypeSymbol namedType => namedType.IsEnumerable() && namedType.NullableAnnotation != NullableAnnotation.Annotated,
                _ => false
            };
        }
    }
}
