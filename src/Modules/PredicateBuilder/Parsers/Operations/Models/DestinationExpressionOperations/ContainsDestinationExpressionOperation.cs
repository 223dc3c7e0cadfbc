/*
 * Ties the Contains source-operation kind to a Contains call and lets the one-argument base create
 * a new instance around the matching source operation through CreateInstance.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class ContainsDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        /// <summary>
        /// With no arguments the instance holds no source operation; the other constructor passes
        /// one to the base.
        /// </summary>
        public ContainsDestinationExpressionOperation()
        {
        }

        public ContainsDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.Contains;

        protected override string MethodName => "Contains";

        protected override BaseDestinationExpressionOperation
            CreateInstance(BaseSourceExpressionOperation operation) =>
            new ContainsDestinationExpressionOperation(operation);
    }
}
