/*
 * Merges a GreaterThanOrEquals source operation and a LessThanOrEquals source operation into one
 * InclusiveBetween call. It gives the two-argument base a kind for each side, the call name and a
 * factory taking both operations.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class InclusiveBetweenDestinationExpressionOperation : TwoArgumentsDestinationExpressionOperation
    {
        public InclusiveBetweenDestinationExpressionOperation()
        {
        }

        public InclusiveBetweenDestinationExpressionOperation(BaseSourceExpressionOperation left,
            BaseSourceExpressionOperation right)
            : base(left, right)
        {
        }

        /// <summary>
        /// LeftType is the greater-or-equal kind and RightType the less-or-equal kind;
        /// ExclusiveBetween uses the strict pair.
        /// </summary>
        protected override ExpressionOperationType LeftType => ExpressionOperationType.GreaterThanOrEquals;

        protected override ExpressionOperationType RightType => ExpressionOperationType.LessThanOrEquals;

        protected override string MethodName => "InclusiveBetween";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation left,
            BaseSourceExpressionOperation right) => new InclusiveBetweenDestinationExpressionOperation(left, right);
    }
}
