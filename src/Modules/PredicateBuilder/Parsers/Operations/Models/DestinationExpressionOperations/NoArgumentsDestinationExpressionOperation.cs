/*
 * Base class for destination operations that take no arguments. CanBuild checks that some source
 * operation has the subclass's type. Create consumes the first untranslated match and asks the
 * subclass for a new instance. Build emits only MethodName().
 */
using System.Collections.Generic;
using System.Linq;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public abstract class NoArgumentsDestinationExpressionOperation : BaseDestinationExpressionOperation {

        protected abstract ExpressionOperationType OperationType { get; }

        protected abstract string MethodName { get; }

        protected abstract BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation);

        protected NoArgumentsDestinationExpressionOperation() {
            
        }

        /// <summary>
        /// The value 11 sits above both the two-argument value (10) and the one-argument value (5)
        /// in OperationPriorities.
        /// </summary>
        public override int Priority => OperationPriorities.NoArgumentOperationPriority;

        public override bool CanBuild(IEnumerable<BaseSourceExpressionOperation> operations) { 
            return operations.Any(x => x.Type == OperationType);
        }

        /// <summary>
        /// The selector is ignored, so a subclass named SetActual always renders as SetActual().
        /// </summary>
        public override string Build(string selector)
            => $"{MethodName}()";

        public override BaseDestinationExpressionOperation Create(IEnumerable<BaseSourceExpressionOperation> operations) {
            var operation = operations 
                .FirstOrDefault(x => x.TranslatedToDestination == false && x.Type == OperationType);
            
            if (operation is null)
                return null;
            
            // Marking the source as translated makes a later Create skip it and take the next
            // match, or return null once none remain. Unlike the one-argument base, this Create
            // does not set LambdaArgumentName.
            operation.TranslatedToDestination = true;
            return CreateInstance(operation);
        }
    }

}
