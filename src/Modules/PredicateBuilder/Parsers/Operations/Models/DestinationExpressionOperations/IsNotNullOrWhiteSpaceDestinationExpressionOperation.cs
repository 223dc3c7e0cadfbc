/*
 * Connects the IsNotNullOrWhiteSpace source-operation kind with a call of the same name and
 * supplies the one-argument base with a factory that wraps one source operation in a new instance.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class IsNotNullOrWhiteSpaceDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        /// <summary>
        /// This form holds no source operation; the constructor taking one passes it to the base,
        /// and CreateInstance calls that constructor.
        /// </summary>
        public IsNotNullOrWhiteSpaceDestinationExpressionOperation()
        {
        }

        public IsNotNullOrWhiteSpaceDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.IsNotNullOrWhiteSpace;

        protected override string MethodName => "IsNotNullOrWhiteSpace";

        protected override BaseDestinationExpressionOperation CreateInstance(BaseSourceExpressionOperation operation) =>
            new IsNotNullOrWhiteSpaceDestinationExpressionOperation(operation);
    }
}
