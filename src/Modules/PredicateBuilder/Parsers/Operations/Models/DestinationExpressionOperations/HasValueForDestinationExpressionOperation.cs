/*
 * Turns a source operation of the HasValueFor kind into a HasValueFor call through the
 * one-argument base, and changes the selector before it reaches the lambda builder.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class HasValueForDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public HasValueForDestinationExpressionOperation()
        {
        }

        public HasValueForDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.HasValueFor;

        protected override string MethodName => "HasValueFor";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new HasValueForDestinationExpressionOperation(operation);

        /// <summary>
        /// Every ".HasValue" in the selector is removed before the base builds the lambda, so
        /// "x.Date.HasValue" becomes "x.Date" and the lambda points at the member itself.
        /// </summary>
        protected override string GetLambda(string selector) => base.GetLambda(selector.Replace(".HasValue", string.Empty));
    }
}
