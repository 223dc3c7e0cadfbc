/*
 * Turns a source operation of type NotEquals into a NotBeEqualTo(...) call, using the one-argument
 * base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NotBeEqualToDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotBeEqualToDestinationExpressionOperation() {
            
        }

        public NotBeEqualToDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotEquals;

        /// <summary>
        /// The emitted name differs from the enum member NotEquals. With lambda x, selector x.Id
        /// and Value y.Id, Build yields NotBeEqualTo(x =&gt; x.Id, y.Id).
        /// </summary>
        protected override string MethodName => "NotBeEqualTo";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotBeEqualToDestinationExpressionOperation(operation);
    }

}
