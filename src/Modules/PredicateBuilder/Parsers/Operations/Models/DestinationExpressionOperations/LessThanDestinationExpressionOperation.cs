/*
 * Turns a source operation of type LessThan into a LessThan(...) call, using the one-argument
 * base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class LessThanDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public LessThanDestinationExpressionOperation() {
            
        }

        public LessThanDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.LessThan;

        /// <summary>
        /// With lambda x, selector x.Age and Value 18, Build yields LessThan(x =&gt; x.Age, 18).
        /// OutOfRange also looks for LessThan sources, so whichever Create runs first consumes a
        /// given one.
        /// </summary>
        protected override string MethodName => "LessThan";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new LessThanDestinationExpressionOperation(operation);
    }
    
}
