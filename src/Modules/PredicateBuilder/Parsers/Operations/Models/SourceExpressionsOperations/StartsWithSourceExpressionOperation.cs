/*
 * Source operation of the StartsWith kind that passes its value text and lambda argument name on
 * to the base and reports StartsWith as Type.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class StartsWithSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public StartsWithSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.StartsWith;
    }
}
