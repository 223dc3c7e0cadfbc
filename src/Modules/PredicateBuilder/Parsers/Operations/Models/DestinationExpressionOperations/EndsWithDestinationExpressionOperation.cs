/*
 * Associates the EndsWith source-operation kind with an EndsWith call; the one-argument base
 * receives the kind, the name and a factory that wraps a single source operation.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class EndsWithDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public EndsWithDestinationExpressionOperation()
        {
        }

        public EndsWithDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.EndsWith;

        protected override string MethodName => "EndsWith";

        /// <summary>
        /// Returns a new EndsWith instance on every call, so the wrapped source operation lives
        /// only in the returned instance.
        /// </summary>
        protected override BaseDestinationExpressionOperation
            CreateInstance(BaseSourceExpressionOperation operation) => new EndsWithDestinationExpressionOperation(operation);
    }
}
