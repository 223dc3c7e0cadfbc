/*
 * Represents a SetActualFor source operation that keeps the lambda argument name and hands the
 * base an empty string as its value; Type is SetActualFor.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class SetActualForSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public SetActualForSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.SetActualFor;
    }
}
