/*
 * Source operation of the IsNullOrWhiteSpace kind that takes only a lambda argument name and hands
 * the base an empty string in place of a value.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class IsNullOrWhiteSpaceSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public IsNullOrWhiteSpaceSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.IsNullOrWhiteSpace;
    }
}
