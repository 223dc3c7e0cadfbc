/*
 * Pairs the BeFalse source-operation kind with the method name BeFalseFor and hands the
 * one-argument base a factory that wraps one matched operation in a new instance.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class BeFalseForDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        /// <summary>
        /// An empty instance carries only the kind, the name and the factory; the constructor
        /// taking a source operation is the one CreateInstance calls.
        /// </summary>
        public BeFalseForDestinationExpressionOperation()
        {
        }

        public BeFalseForDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.BeFalse;

        protected override string MethodName => "BeFalseFor";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new BeFalseForDestinationExpressionOperation(operation);
    }
}
