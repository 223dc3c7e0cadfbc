/*
 * Source operation of the NotContainsIn kind that passes its value text and lambda argument name
 * straight to the base, in that order and with no checks.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotContainsInSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotContainsInSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotContainsIn;
    }
}
