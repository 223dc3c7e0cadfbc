/*
 * Associates the GreaterThanOrEquals source-operation kind with the GreaterThanOrEqual call name
 * and hands the one-argument base a factory that wraps one matched source operation in a new
 * instance.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class GreaterThanOrEqualDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public GreaterThanOrEqualDestinationExpressionOperation()
        {
        }

        public GreaterThanOrEqualDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.GreaterThanOrEquals;

        /// <summary>
        /// The call name drops the trailing s of the enum member GreaterThanOrEquals, so this text
        /// cannot be taken from the enum name.
        /// </summary>
        protected override string MethodName => "GreaterThanOrEqual";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new GreaterThanOrEqualDestinationExpressionOperation(operation);
    }
}
