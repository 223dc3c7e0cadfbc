/*
 * Carries a WithIdentifier source operation whose only data is the value text; the lambda argument
 * name handed to the base is an empty string.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class WithIdentifierSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public WithIdentifierSourceExpressionOperation(string value)
            : base(value, string.Empty)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.WithIdentifier;
    }
}
