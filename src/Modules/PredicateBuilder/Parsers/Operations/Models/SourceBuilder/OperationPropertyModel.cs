/*
 * Pairs a property text with a source operation; the constructor stores both as given, without
 * checks, and both stay settable afterwards.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder
{
    public class OperationPropertyModel
    {
        public string Property { get; set; }

        public BaseSourceExpressionOperation Operation { get; set; }

        public OperationPropertyModel(string property, BaseSourceExpressionOperation operation)
        {
            Property = property;
            Operation = operation;
        }
    }
}
