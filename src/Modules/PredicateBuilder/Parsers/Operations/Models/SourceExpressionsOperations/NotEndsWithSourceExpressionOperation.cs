/*
 * Represents a NotEndsWith source operation by forwarding its value text and lambda argument name
 * to the base and reporting the NotEndsWith kind as Type.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotEndsWithSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotEndsWithSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotEndsWith;
    }
}
