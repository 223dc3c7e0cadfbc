/*
 * Turns a source operation of type SetActualFor into a SetActualFor(...) call. It strips the
 * EntityState access from the selector first.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class SetActualForDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        public SetActualForDestinationExpressionOperation() {
            
        }

        public SetActualForDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.SetActualFor;

        protected override string MethodName => "SetActualFor";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new SetActualForDestinationExpressionOperation(operation);

        /// <summary>
        /// Every occurrence of .EntityState is removed. With selector x.Child.EntityState, lambda x
        /// and a blank Value, Build yields SetActualFor(x =&gt; x.Child).
        /// </summary>
        protected override string GetLambda(string selector) 
            => base.GetLambda(selector.Replace(".EntityState", string.Empty));
    }
    
}
