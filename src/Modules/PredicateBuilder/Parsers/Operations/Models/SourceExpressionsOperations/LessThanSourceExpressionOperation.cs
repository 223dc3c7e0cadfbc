/*
 * Holds a strict less-than source operation: the value text and the lambda argument name go to the
 * base, and Type reports the LessThan kind.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class LessThanSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public LessThanSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.LessThan;
    }
}
