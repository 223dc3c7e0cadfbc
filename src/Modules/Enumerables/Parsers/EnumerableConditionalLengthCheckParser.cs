/*
 * Supplies the conditional-access form of a length check to the shared base parser by pulling the
 * receiver expression and the final member name out of a `?.` chain. For `a?.b?.Count` the name is
 * Count and the expression is the `.b` binding; for `list?.Count` they are Count and list.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    public class EnumerableConditionalLengthCheckParser : AbstractEnumerableLengthCheckParser<ConditionalAccessExpressionSyntax>
    {
        protected override string GetMemberAccessName(ConditionalAccessExpressionSyntax expression) => GetExpressionName(expression);

        /// <summary>
        /// Recurses while WhenNotNull is itself a conditional access, so the result is the receiver
        /// of the innermost `?.` in the chain.
        /// </summary>
        protected override ExpressionSyntax GetMemberAccessExpression(ConditionalAccessExpressionSyntax expression)
        {
            if (expression.WhenNotNull is ConditionalAccessExpressionSyntax conditional)
                return GetMemberAccessExpression(conditional);

            return expression.Expression;
        }

        /// <summary>
        /// Any name form other than a plain identifier, such as a generic name, yields an empty
        /// string.
        /// </summary>
        private static string GetExpressionName(ExpressionSyntax expression)
            => expression switch
            {
                ConditionalAccessExpressionSyntax condition => GetExpressionName(condition.WhenNotNull),
                MemberBindingExpressionSyntax memberBinding => GetExpressionName(memberBinding.Name),
                MemberAccessExpressionSyntax access => GetExpressionName(access.Name),
                IdentifierNameSyntax identifier => identifier.ToString(),
                _ => string.Empty
            };
    }
}
