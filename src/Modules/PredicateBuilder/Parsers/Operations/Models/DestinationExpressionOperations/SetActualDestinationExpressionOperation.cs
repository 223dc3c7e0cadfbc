/*
 * Emits SetActual() when any SetActual source operation exists, through the no-argument base.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class SetActualDestinationExpressionOperation : NoArgumentsDestinationExpressionOperation {

        public SetActualDestinationExpressionOperation() {
            
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.SetActual;

        protected override string MethodName => "SetActual";

        /// <summary>
        /// The base marks the source operation as translated, but it is not kept here, because the
        /// no-argument Build never reads it.
        /// </summary>
        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new SetActualDestinationExpressionOperation();
    }
    
}
