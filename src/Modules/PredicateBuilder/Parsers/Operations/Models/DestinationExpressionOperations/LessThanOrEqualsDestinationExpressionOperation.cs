/*
 * Turns a source operation of type LessThanOrEquals into a single-argument comparison call, using
 * the one-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class LessThanOrEqualsDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public LessThanOrEqualsDestinationExpressionOperation() {
            
        }

        public LessThanOrEqualsDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.LessThanOrEquals;

        /// <summary>
        /// The emitted name is LessThanOrEqual, without the trailing s of the enum member. With
        /// Value 0, selector x.Count and lambda x, Build yields LessThanOrEqual(x =&gt; x.Count,
        /// 0).
        /// </summary>
        protected override string MethodName => "LessThanOrEqual";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new LessThanOrEqualsDestinationExpressionOperation(operation);
    }
    
}
