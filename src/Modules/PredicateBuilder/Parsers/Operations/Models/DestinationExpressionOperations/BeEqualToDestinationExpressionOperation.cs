/*
 * Maps a source operation of the Equals kind onto a BeEqualTo call by giving the one-argument base
 * its operation type, its method name and a factory for new instances.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class BeEqualToDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        /// <summary>
        /// The parameterless form holds no source operation; CreateInstance is how a copy that
        /// wraps the matched operation gets made.
        /// </summary>
        public BeEqualToDestinationExpressionOperation()
        {
        }

        public BeEqualToDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.Equals;

        protected override string MethodName => "BeEqualTo";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new BeEqualToDestinationExpressionOperation(operation);
    }
}
