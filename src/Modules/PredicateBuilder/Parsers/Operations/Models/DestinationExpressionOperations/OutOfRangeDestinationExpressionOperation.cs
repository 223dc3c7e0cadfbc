/*
 * Combines one LessThan source and one GreaterThan source into a single OutOfRange call. The
 * two-argument base finds, consumes and renders the pair.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public class OutOfRangeDestinationExpressionOperation : TwoArgumentsDestinationExpressionOperation {

        public OutOfRangeDestinationExpressionOperation() {

        }

        public OutOfRangeDestinationExpressionOperation(BaseSourceExpressionOperation left, BaseSourceExpressionOperation right) : base(left, right) {
        }

        /// <summary>
        /// With lambda x, selector x.Age, a LessThan Value of 1 and a GreaterThan Value of 10,
        /// Build yields OutOfRange(x =&gt; x.Age, 1, 10). The left Value always comes first.
        /// </summary>
        protected override ExpressionOperationType LeftType => ExpressionOperationType.LessThan;

        protected override ExpressionOperationType RightType => ExpressionOperationType.GreaterThan;

        protected override string MethodName => "OutOfRange";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation left, BaseSourceExpressionOperation right) => new OutOfRangeDestinationExpressionOperation(left, right);
    }
    
}
