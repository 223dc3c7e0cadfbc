/*
 * Represents an IsNotNullOrWhiteSpace source operation; it passes an empty value and the lambda
 * argument name to the base, and its Type is the IsNotNullOrWhiteSpace kind.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class IsNotNullOrWhiteSpaceSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public IsNotNullOrWhiteSpaceSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.IsNotNullOrWhiteSpace;
    }
}
