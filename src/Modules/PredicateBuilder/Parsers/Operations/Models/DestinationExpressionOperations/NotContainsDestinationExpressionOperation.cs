/*
 * Turns a source operation of type NotContains into a NotContains(...) call, using the
 * one-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {
    
    public class NotContainsDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotContainsDestinationExpressionOperation() {
            
        }

        public NotContainsDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }
        
        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotContains;

        /// <summary>
        /// With lambda x, selector x.Tags and Value tag, Build yields NotContains(x =&gt; x.Tags,
        /// tag).
        /// </summary>
        protected override string MethodName => "NotContains";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotContainsDestinationExpressionOperation(operation);
    }
    
}
