/*
 * Turns a source operation of type NotStartsWith into a NotStartsWith(...) call, using the
 * one-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {
    
    public class NotStartsWithDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotStartsWithDestinationExpressionOperation() {
            
        }

        public NotStartsWithDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotStartsWith;

        /// <summary>
        /// With lambda x, selector x.Name and Value prefix, Build yields NotStartsWith(x =&gt;
        /// x.Name, prefix).
        /// </summary>
        protected override string MethodName => "NotStartsWith";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotStartsWithDestinationExpressionOperation(operation);
    }
    
}
