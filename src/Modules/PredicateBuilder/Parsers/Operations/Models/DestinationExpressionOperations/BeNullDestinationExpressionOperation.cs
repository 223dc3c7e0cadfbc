/*
 * Links the BeNull source-operation kind to the BeNull call name and supplies the one-argument
 * base with a factory, so a matched source operation yields a new BeNull instance holding it.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class BeNullDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public BeNullDestinationExpressionOperation()
        {
        }

        public BeNullDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.BeNull;

        protected override string MethodName => "BeNull";

        /// <summary>
        /// Each call returns a fresh instance; the instance it is called on is not modified.
        /// </summary>
        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new BeNullDestinationExpressionOperation(operation);
    }
}
