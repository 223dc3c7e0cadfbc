/*
 * Supplies the abstract length-check parser with the member name and receiver of a plain member
 * access such as items.Length.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    /// <summary>
    /// Enumerable...Length
    /// </summary>
    public class EnumerableLengthCheckParser : AbstractEnumerableLengthCheckParser<MemberAccessExpressionSyntax>
    {
        protected override string GetMemberAccessName([NotNull] MemberAccessExpressionSyntax expression)
        {
            // For items.Length this gives "Length", and the receiver returned below is items.
            return expression.Name.ToString();
        }

        protected override ExpressionSyntax GetMemberAccessExpression([NotNull] MemberAccessExpressionSyntax expression)
        {
            return expression.Expression;
        }
    }
}
