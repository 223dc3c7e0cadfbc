/*
 * Passes a source operation's Value through unchanged. It matches sources of type Unknown, and
 * Build returns the raw Value instead of wrapping it in a method call.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NoChangeDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NoChangeDestinationExpressionOperation() {
        }

        public NoChangeDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.Unknown;

        protected override string MethodName => string.Empty;

        /// <summary>
        /// On a parameterless instance Operation is null, so the priority is int.MinValue.
        /// Otherwise a Value starting with Build gets int.MaxValue, one starting with Create gets
        /// int.MinValue, and anything else gets 0.
        /// </summary>
        public override int Priority => OperationPriorities.GetNoChangePriority(Operation?.Value);
        
        /// <summary>
        /// Neither the selector nor MethodName is used here.
        /// </summary>
        public override string Build(string selector) => Operation.Value;

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NoChangeDestinationExpressionOperation(operation);
    }

}
