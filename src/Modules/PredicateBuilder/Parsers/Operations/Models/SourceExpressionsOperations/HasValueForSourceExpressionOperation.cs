/*
 * Records a HasValueFor source operation with the lambda argument name and an empty string as its
 * value, so the kind and the parameter name are all it carries.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class HasValueForSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public HasValueForSourceExpressionOperation(string lambdaArgumentName)
            : base(string.Empty, lambdaArgumentName)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.HasValueFor;
    }
}
