/*
 * Turns a source operation of type StartsWith into a StartsWith(...) call, using the one-argument
 * base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class StartsWithDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public StartsWithDestinationExpressionOperation() {
            
        }

        public StartsWithDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.StartsWith;

        /// <summary>
        /// With lambda x, selector x.Name and Value prefix, Build yields StartsWith(x =&gt; x.Name,
        /// prefix).
        /// </summary>
        protected override string MethodName => "StartsWith";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new StartsWithDestinationExpressionOperation(operation);

    }
    
}
