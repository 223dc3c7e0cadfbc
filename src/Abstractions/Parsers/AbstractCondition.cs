/*
 * Base for a single yes/no rule evaluated by Check, holding the semantic model and cancellation
 * token supplied at construction for subclasses to use.
 */
using System.Threading;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions.Parsers
{
    public abstract class AbstractCondition
    {
        protected AbstractCondition(SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            Model = semanticModel;
            Token = cancellationToken;
        }

        protected SemanticModel Model { get; }

        protected CancellationToken Token { get; }

        public abstract bool Check();
    }
}
