/*
 * Base class for destination operations built from one source operation. CanBuild checks for a
 * source of the subclass's type. Create consumes the first untranslated match and wraps it in a
 * new instance. Build renders MethodName with a selector lambda and the source's Value. Subclasses
 * adjust the output by overriding GetLambda or Build.
 */
using System.Collections.Generic;
using System.Linq;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public abstract class OneArgumentsDestinationExpressionOperation : BaseDestinationExpressionOperation {

        /// <summary>
        /// Set only by the constructor that takes an operation; the parameterless form leaves it
        /// null. Build and GetLambda both read it.
        /// </summary>
        protected readonly BaseSourceExpressionOperation Operation;

        protected abstract ExpressionOperationType OperationType { get; }

        protected abstract string MethodName { get; }

        protected abstract BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation);

        protected OneArgumentsDestinationExpressionOperation() {
            
        }

        protected OneArgumentsDestinationExpressionOperation(BaseSourceExpressionOperation operation) {
            Operation = operation;
        }

        public override int Priority => OperationPriorities.OneArgumentOperationPriority;

        public override bool CanBuild(IEnumerable<BaseSourceExpressionOperation> operations)
            => operations.Any(x => x.Type == OperationType);

        public override string Build(string selector) {
            var lambdaArgumentName = GetLambda(selector);

            // An empty lambda, such as the one WithIdentifier returns, drops the selector, and the
            // Value becomes the only argument.
            if (string.IsNullOrWhiteSpace(lambdaArgumentName))
                return $"{MethodName}({Operation.Value})";
            
            // With lambda x => x.Age and Value 18, the result is MethodName(x => x.Age, 18). A
            // blank Value leaves only the lambda.
            return string.IsNullOrWhiteSpace(Operation.Value) 
                ? $"{MethodName}({lambdaArgumentName})" 
                : $"{MethodName}({lambdaArgumentName}, {Operation.Value})";
        }

        /// <summary>
        /// The parameter name comes from the source operation, so selector x.Age with name x
        /// becomes x =&gt; x.Age.
        /// </summary>
        protected virtual string GetLambda(string selector)
            => $"{Operation.LambdaArgumentName} => {selector}";

        public override BaseDestinationExpressionOperation Create(IEnumerable<BaseSourceExpressionOperation> operations) {
            var operation = operations 
                .FirstOrDefault(x => x.TranslatedToDestination == false && x.Type == OperationType);
            
            if (operation is null)
                return null;

            // The name is stored on this instance, not on the returned one. The returned instance
            // reads the name through its Operation instead.
            LambdaArgumentName = operation.LambdaArgumentName;
            operation.TranslatedToDestination = true;
            return CreateInstance(operation);
        }
    }
    
}
