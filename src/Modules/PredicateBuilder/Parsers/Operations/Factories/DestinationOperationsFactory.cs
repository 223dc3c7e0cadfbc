/*
 * Turns source expression operations into destination operations. It repeatedly picks the
 * highest-priority destination operation that accepts the source operations still untranslated,
 * and lets it consume some of them until none remain.
 */
using JetBrains.Annotations;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories
{
    public static class DestinationOperationsFactory
    {
        /// <summary>
        /// Holds one shared instance of every concrete subclass in the base type's assembly, each
        /// built through its parameterless constructor. They are ordered so that higher Priority
        /// values are tried first.
        /// </summary>
        private static readonly IEnumerable<BaseDestinationExpressionOperation> Operations
            = typeof(BaseDestinationExpressionOperation).Assembly
                .GetTypes()
                .Where(t => t.IsSubclassOf(typeof(BaseDestinationExpressionOperation)) && !t.IsAbstract)
                .Select(t => (BaseDestinationExpressionOperation)Activator.CreateInstance(t))
                .OrderByDescending(x => x.Priority)
                .ToList();

        public static IEnumerable<BaseDestinationExpressionOperation> Create([NotNull] IEnumerable<BaseSourceExpressionOperation> sourceOperations)
        {
            var destinationOperations = new List<BaseDestinationExpressionOperation>();
            var notTranslated = sourceOperations.Where(o => !o.TranslatedToDestination).ToList();

            // Progress depends on each Create call setting TranslatedToDestination on the source
            // operations it consumes. First throws if no operation can build from what is left.
            // Empty input returns an empty list.
            while (notTranslated.Any(o => !o.TranslatedToDestination))
            {
                var destinationOperation = Operations.First(x => x.CanBuild(notTranslated));
                destinationOperations.Add(destinationOperation.Create(notTranslated));
                notTranslated = notTranslated.Where(o => !o.TranslatedToDestination).ToList();
            }

            return destinationOperations;
        }
    }
}
