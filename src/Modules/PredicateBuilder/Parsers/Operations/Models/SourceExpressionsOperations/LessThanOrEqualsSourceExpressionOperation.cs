/*
 * Source operation of the LessThanOrEquals kind that keeps the compared value text and the lambda
 * argument name, passing both to the base in that order.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class LessThanOrEqualsSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public LessThanOrEqualsSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.LessThanOrEquals;
    }
}
