/*
 * Represents a NotBeNull source operation that carries only the lambda argument name; the base
 * receives an empty string as the value, and Type reports NotBeNull.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NotBeNullSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NotBeNullSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.NotBeNull;
    }
}
