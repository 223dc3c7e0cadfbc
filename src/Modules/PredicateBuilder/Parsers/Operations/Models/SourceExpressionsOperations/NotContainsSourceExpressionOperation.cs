/*
 * Carries a NotContains source operation: the value text and the lambda argument name go to the
 * base unchanged, and Type gives the NotContains kind.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotContainsSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotContainsSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotContains;
    }
}
