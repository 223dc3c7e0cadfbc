/*
 * Turns a source operation of type NotContainsIn into a NotContainsIn(...) call, using the
 * one-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class NotContainsInDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public NotContainsInDestinationExpressionOperation() {

        }

        public NotContainsInDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.NotContainsIn;

        /// <summary>
        /// With lambda x, selector x.Code and Value codes, Build yields NotContainsIn(x =&gt;
        /// x.Code, codes).
        /// </summary>
        protected override string MethodName => "NotContainsIn";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new NotContainsInDestinationExpressionOperation(operation);
    }

}
