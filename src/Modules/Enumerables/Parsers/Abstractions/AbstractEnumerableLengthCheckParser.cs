/*
 * Decides whether a binary comparison is a length test on an array or generic collection, such as
 * `arr.Length > 0`, `list.Count == 0` or `list.Count < 1`. Subclasses fix the shape of the left
 * operand through TExpression and say how to read its member name and receiver. IsDesiredNode does
 * the syntax checks first and resolves the receiver's type last. GetNodes yields nothing, so the
 * parser only answers for nodes handed to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions
{
    public abstract class AbstractEnumerableLengthCheckParser<TExpression> : ISyntaxNodesParser 
        where TExpression : ExpressionSyntax
    {
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // The constant must be on the right, so `0 < arr.Length` is rejected.
            if (!(node is BinaryExpressionSyntax expression) ||
                !(expression.Right is LiteralExpressionSyntax literalExpression))
                return false;

            if (!(expression.Left is TExpression access))
                return false;

            var receiverExpression = GetMemberAccessExpression(access);
            if (!_lengthMemberNames.Contains(GetMemberAccessName(access)) ||
                receiverExpression is null)
                return false;

            // Only an int constant of 0 or 1 passes, so `list.Count > 0L` yields a long and fails.
            var constantValue = semanticModel.GetConstantValue(literalExpression, cancellationToken).Value;
            if (constantValue is not int i ||
                !(i == 0 || i == 1))
                return false;
            // 0 pairs with `>`, `!=` or `==`, and 1 only with `<`. Both `arr.Length >= 1` and
            // `arr.Length < 0` are rejected.
            if (constantValue is 0 && 
                !expression.IsKind(SyntaxKind.GreaterThanExpression) &&
                !expression.IsKind(SyntaxKind.NotEqualsExpression) &&
                !expression.IsKind(SyntaxKind.EqualsExpression))
                return false;
            if (constantValue is 1 &&
                !expression.IsKind(SyntaxKind.LessThanExpression))
                return false;
            
            var receiverType = semanticModel.GetSymbolInfo(receiverExpression, cancellationToken).Symbol?.GetSymbolType();
            return receiverType is not null && (receiverType is IArrayTypeSymbol || 
                                                receiverType.IsGenericCollection());
        }

        protected abstract string GetMemberAccessName(TExpression expression);
        
        protected abstract ExpressionSyntax GetMemberAccessExpression(TExpression expression);
        
        /// <summary>
        /// Compared case-sensitively with the member name, so only Length and Count qualify.
        /// </summary>
        private readonly string[] _lengthMemberNames = { "Length", "Count" };
    }
}
