/*
 * Base parser that owns an options provider, created through TProvider's parameterless
 * constructor, and forwards raw options text to it; subclasses decide which nodes match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.AdditionalOptions;

namespace Norrador.Core.Analyzers.Abstractions.Parsers
{
    public abstract class AbstractParametrizedParser<TProvider> : IParametrizedParser, ISyntaxNodesParser
        where TProvider : IOptionsProvider, new()
    {
        /// <summary>
        /// Created once per parser instance, so text passed to SetOptions stays with this instance.
        /// </summary>
        protected TProvider OptionsProvider = new TProvider();

        public abstract bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken);

        public void SetOptions(string optionsText)
        {
            OptionsProvider.SetAnalyzerOptions(optionsText);
        }

        /// <summary>
        ///     We use Empty, as sometimes we don't need any additional nodes like methods declaration etc.
        /// </summary>
        public virtual IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();
    }
}
