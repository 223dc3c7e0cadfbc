/*
 * Flags negated calls like `!items.IsNullOrEmpty()` or `!items.IsNotNullOrEmpty()` whose receiver
 * resolves to a generic collection type other than string. IsDesiredNode checks the syntax shape,
 * then the method name, then takes the receiver from GetTypedExpression and resolves its type
 * through the semantic model; GetNodes yields nothing.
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
    public class EnumerableEmptyCheckInversionParser : ISyntaxNodesParser
    {
        private static readonly string[] MethodsNames = {"IsNullOrEmpty", "IsNotNullOrEmpty"};

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Only a logical-not whose operand is directly an invocation qualifies, so
            // `!(items.IsNullOrEmpty())` with parentheses is not matched.
            if (node is not PrefixUnaryExpressionSyntax { RawKind: (int)SyntaxKind.LogicalNotExpression } prefixUnary ||
                prefixUnary.Operand is not InvocationExpressionSyntax invocation)
                return false;

            if (!MethodsNames.Any(x => invocation.IsInvokeMethod(x)))
                return false;

            var expression = GetTypedExpression(invocation);

            if (expression is null)
                return false;

            var symbolType = semanticModel.GetSymbolInfo(expression, cancellationToken).Symbol?.GetSymbolType();

            // String receivers are excluded, so `!name.IsNullOrEmpty()` on a string is never
            // reported.
            return symbolType is not null && !semanticModel.IsTypeOf<string>(symbolType) &&
                   symbolType.IsGenericCollection();
        }

        private static ExpressionSyntax GetTypedExpression(InvocationExpressionSyntax invocation)
        {
            ExpressionSyntax expression;
            // Only a call written as `receiver.Method()` has a receiver; a call by bare name, like
            // `IsNullOrEmpty(x)`, returns null.
            if (invocation.Expression is MemberAccessExpressionSyntax { Expression: { } memberAccessExpression })
            {
                expression = memberAccessExpression;
            }
            else
            {
                return null;
            }

            // Receivers that are invocations, element accesses, parenthesised expressions or
            // predefined types such as `string` fall to null, and the node is rejected.
            return expression switch
            {
                MemberAccessExpressionSyntax or IdentifierNameSyntax => expression,
                ConditionalAccessExpressionSyntax conditional => conditional.WhenNotNull,
                _ => null
            };
        }
    }
}
