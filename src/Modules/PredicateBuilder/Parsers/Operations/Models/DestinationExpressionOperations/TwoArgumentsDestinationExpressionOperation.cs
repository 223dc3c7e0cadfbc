/*
 * Base class for destination operations that merge two source operations, one of LeftType and one
 * of RightType, into a single call. CanBuild checks how many of each type exist. Create picks and
 * consumes an untranslated pair. Build renders MethodName with a selector lambda followed by both
 * Values.
 */
using System.Collections.Generic;
using System.Linq;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public abstract class TwoArgumentsDestinationExpressionOperation : BaseDestinationExpressionOperation {

        /// <summary>
        /// These fields hold the pair taken from Create; both stay null on a parameterless
        /// instance.
        /// </summary>
        private readonly BaseSourceExpressionOperation _left;

        private readonly BaseSourceExpressionOperation _right;

        protected abstract ExpressionOperationType LeftType { get; }

        protected abstract ExpressionOperationType RightType { get; }

        protected abstract string MethodName { get; }

        protected abstract BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation left, BaseSourceExpressionOperation right);

        protected TwoArgumentsDestinationExpressionOperation() {
            
        }

        protected TwoArgumentsDestinationExpressionOperation(BaseSourceExpressionOperation left, BaseSourceExpressionOperation right) {
            _left = left;
            _right = right;
        }

        public override int Priority => OperationPriorities.TwoArgumentsOperationPriority;

        /// <summary>
        /// Requires exactly one operation of each type, so Create always finds its pair.
        /// </summary>
        public override bool CanBuild(IEnumerable<BaseSourceExpressionOperation> operations)
            => operations.Count(x => x.Type == LeftType) == 1 && operations.Count(x => x.Type == RightType) == 1;

        /// <summary>
        /// The lambda parameter name comes from the left operation only. The left Value always
        /// precedes the right Value, so swapping LeftType and RightType in a subclass swaps the
        /// emitted arguments.
        /// </summary>
        public override string Build(string selector)
            => $"{MethodName}({_left.LambdaArgumentName} => {selector}, {_left.Value}, {_right.Value})";

        public override BaseDestinationExpressionOperation Create(IEnumerable<BaseSourceExpressionOperation> operations) {
            // Sources already translated are filtered out before choosing, so operations claimed
            // earlier by another destination are not picked again.
            var targetOperations = operations.Where(x => x.TranslatedToDestination == false && (x.Type == LeftType || x.Type == RightType)).ToList();
            var left = targetOperations.FirstOrDefault(x => x.Type == LeftType);
            var right = targetOperations.FirstOrDefault(x => x.Type == RightType);
            
            // Neither source is marked when a half is missing. For example, a lone LessThan stays
            // available for the one-argument LessThan operation.
            if (left is null || right is null)
                return null;
            
            // As in the one-argument base, the name is stored on this instance, while the new
            // instance keeps the pair for Build.
            LambdaArgumentName = left.LambdaArgumentName;

            left.TranslatedToDestination = true;
            right.TranslatedToDestination = true;
            return CreateInstance(left, right);
        }
    }
    
}
