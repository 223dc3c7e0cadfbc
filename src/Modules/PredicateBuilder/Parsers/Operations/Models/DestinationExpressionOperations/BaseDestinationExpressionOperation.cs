/*
 * Defines how parsed source operations turn into destination call text: CanBuild tests a sequence
 * of them, Create returns an instance set up from that sequence, and Build renders text for a
 * selector string.
 */
using System.Collections.Generic;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations
{
    public abstract class BaseDestinationExpressionOperation
    {
        protected string LambdaArgumentName { get; set; }

        public abstract int Priority { get; }

        public abstract bool CanBuild(IEnumerable<BaseSourceExpressionOperation> operations);

        public abstract BaseDestinationExpressionOperation Create(IEnumerable<BaseSourceExpressionOperation> operations);

        public abstract string Build(string selector);
    }
}
