/*
 * Stores a NotEquals source operation, forwarding the compared value text and the lambda argument
 * name to the base and reporting NotEquals as its Type.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotEqualsSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotEqualsSourceExpressionOperation(string value, string lambdaArgumentName)
            : base(value, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotEquals;
    }
}
