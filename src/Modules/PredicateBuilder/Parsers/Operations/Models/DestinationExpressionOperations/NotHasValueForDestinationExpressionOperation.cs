/*
 * Turns a source operation of type NotHasValueFor into a NotHasValueFor(...) call. It strips the
 * HasValue access from the selector before building the lambda.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NotHasValueForDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotHasValueForDestinationExpressionOperation() {
            
        }

        public NotHasValueForDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotHasValueFor;

        protected override string MethodName => "NotHasValueFor";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotHasValueForDestinationExpressionOperation(operation);

        /// <summary>
        /// Every occurrence of .HasValue is removed, not just a trailing one. With selector
        /// x.Date.HasValue, lambda x and a blank Value, Build yields NotHasValueFor(x =&gt;
        /// x.Date).
        /// </summary>
        protected override string GetLambda(string selector)
            => base.GetLambda(selector.Replace(".HasValue", string.Empty));
    }
    
}
