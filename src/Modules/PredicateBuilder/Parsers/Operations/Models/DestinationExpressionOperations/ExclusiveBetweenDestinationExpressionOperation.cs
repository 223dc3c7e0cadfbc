/*
 * Combines two source operations, one of the GreaterThan kind and one of the LessThan kind, into a
 * single ExclusiveBetween call. It does this by giving the two-argument base the kind for each
 * side, the method name and a factory that takes both operations.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class ExclusiveBetweenDestinationExpressionOperation : TwoArgumentsDestinationExpressionOperation
    {
        public ExclusiveBetweenDestinationExpressionOperation()
        {
        }

        public ExclusiveBetweenDestinationExpressionOperation(BaseSourceExpressionOperation left,
            BaseSourceExpressionOperation right)
            : base(left, right)
        {
        }

        /// <summary>
        /// Both sides use strict kinds; InclusiveBetween uses the or-equal kinds instead, and apart
        /// from the name and the factory, that is the only difference between the two classes.
        /// </summary>
        protected override ExpressionOperationType LeftType => ExpressionOperationType.GreaterThan;

        protected override ExpressionOperationType RightType => ExpressionOperationType.LessThan;

        protected override string MethodName => "ExclusiveBetween";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation left,
            BaseSourceExpressionOperation right) => new ExclusiveBetweenDestinationExpressionOperation(left, right);
    }
}
