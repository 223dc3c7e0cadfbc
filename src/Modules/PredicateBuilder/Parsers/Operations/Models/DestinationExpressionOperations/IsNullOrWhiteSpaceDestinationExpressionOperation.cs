/*
 * Turns a source operation of type IsNullOrWhiteSpace into an IsNullOrWhiteSpace(...) call. The
 * one-argument base does the matching, the consuming and the text building.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class IsNullOrWhiteSpaceDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation {

        /// <summary>
        /// The parameterless form carries no source operation. Calling Create on it picks an
        /// untranslated match and returns a new instance through CreateInstance.
        /// </summary>
        public IsNullOrWhiteSpaceDestinationExpressionOperation() {
            
        }

        public IsNullOrWhiteSpaceDestinationExpressionOperation(BaseSourceExpressionOperation operation) : base(operation) {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.IsNullOrWhiteSpace;

        /// <summary>
        /// With lambda argument x, selector x.Name and a blank Value, Build yields
        /// IsNullOrWhiteSpace(x =&gt; x.Name).
        /// </summary>
        protected override string MethodName => "IsNullOrWhiteSpace";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) => new IsNullOrWhiteSpaceDestinationExpressionOperation(operation);
    }

}
