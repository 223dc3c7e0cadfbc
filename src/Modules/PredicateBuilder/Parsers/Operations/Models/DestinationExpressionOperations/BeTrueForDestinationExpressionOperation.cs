/*
 * Gives the one-argument base the BeTrue source-operation kind, the call name BeTrueFor and a
 * factory, so a source operation of that kind becomes a BeTrueFor instance wrapping it.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class BeTrueForDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public BeTrueForDestinationExpressionOperation()
        {
        }

        public BeTrueForDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.BeTrue;

        /// <summary>
        /// The call name carries a For suffix that the BeTrue enum member lacks, so neither can be
        /// derived from the other.
        /// </summary>
        protected override string MethodName => "BeTrueFor";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new BeTrueForDestinationExpressionOperation(operation);
    }
}
