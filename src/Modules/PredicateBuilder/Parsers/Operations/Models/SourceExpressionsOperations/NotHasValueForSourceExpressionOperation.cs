/*
 * Represents a NotHasValueFor source operation that carries only the lambda argument name; an
 * empty string goes to the base as the value, and Type is NotHasValueFor.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotHasValueForSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotHasValueForSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotHasValueFor;
    }
}
