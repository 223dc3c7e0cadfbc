/*
 * Represents a SetActual source operation that carries no data: both the value and the lambda
 * argument name given to the base are empty strings.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class SetActualSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public SetActualSourceExpressionOperation()
            : base(string.Empty, string.Empty)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.SetActual;
    }
}
