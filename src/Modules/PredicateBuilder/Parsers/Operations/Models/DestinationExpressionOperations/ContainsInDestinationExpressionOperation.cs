/*
 * Supplies the one-argument base with the ContainsIn source-operation kind, the ContainsIn call
 * name and a factory, turning one matched source operation into a ContainsIn instance.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public class ContainsInDestinationExpressionOperation : OneArgumentsDestinationExpressionOperation
    {
        public ContainsInDestinationExpressionOperation()
        {
        }

        public ContainsInDestinationExpressionOperation(BaseSourceExpressionOperation operation)
            : base(operation)
        {
        }

        protected override ExpressionOperationType OperationType => ExpressionOperationType.ContainsIn;

        protected override string MethodName => "ContainsIn";

        /// <summary>
        /// This class and ContainsDestinationExpressionOperation differ only in kind, call name and
        /// the type the factory returns.
        /// </summary>
        protected override BaseDestinationExpressionOperation
            CreateInstance(BaseSourceExpressionOperation operation) => new ContainsInDestinationExpressionOperation(operation);
    }
}
