/*
 * Turns a source operation of type NotBeNull into a NotBeNull(...) call, using the one-argument
 * base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NotBeNullDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotBeNullDestinationExpressionOperation() {
            
        }

        public NotBeNullDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotBeNull;

        /// <summary>
        /// With selector x.Name and a blank Value, Build yields NotBeNull(x =&gt; x.Name). A
        /// nonblank Value would be appended as a second argument.
        /// </summary>
        protected override string MethodName => "NotBeNull";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotBeNullDestinationExpressionOperation(operation);
    }

}
