/*
 * Gives the one-argument base the GreaterThan source-operation kind, the GreaterThan call name and
 * a factory, so a single greater-than source operation becomes an instance wrapping it.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class GreaterThanDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public GreaterThanDestinationExpressionOperation()
        {
        }

        public GreaterThanDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        /// <summary>
        /// Only the strict kind belongs here; the or-equal kind belongs to
        /// GreaterThanOrEqualDestinationExpressionOperation.
        /// </summary>
        protected override ExpressionOperationType OperationType => ExpressionOperationType.GreaterThan;

        protected override string MethodName => "GreaterThan";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new GreaterThanDestinationExpressionOperation(operation);
    }
}
