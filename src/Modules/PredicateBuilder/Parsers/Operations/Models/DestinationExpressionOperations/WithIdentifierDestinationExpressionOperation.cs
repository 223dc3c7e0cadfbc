/*
 * Turns a source operation of type WithIdentifier into a WithIdentifier(...) call whose only
 * argument is the source's Value, with no selector lambda.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class WithIdentifierDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public WithIdentifierDestinationExpressionOperation() {}

        public WithIdentifierDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.WithIdentifier;

        protected override string MethodName => "WithIdentifier";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new WithIdentifierDestinationExpressionOperation(operation);
        
        /// <summary>
        /// Returning an empty lambda makes the base Build skip the selector. Value 42 therefore
        /// yields WithIdentifier(42) whatever the selector is, and the lambda argument name is
        /// never read.
        /// </summary>
        protected override string GetLambda(string selector)
            => string.Empty;
    }
    
}
