/*
 * Turns a source operation of type NotEndsWith into a NotEndsWith(...) call, using the
 * one-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NotEndsWithDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotEndsWithDestinationExpressionOperation() {
            
        }

        public NotEndsWithDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotEndsWith;

        /// <summary>
        /// With lambda x, selector x.Name and Value suffix, Build yields NotEndsWith(x =&gt;
        /// x.Name, suffix).
        /// </summary>
        protected override string MethodName => "NotEndsWith";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotEndsWithDestinationExpressionOperation(operation);
    }
    
}
