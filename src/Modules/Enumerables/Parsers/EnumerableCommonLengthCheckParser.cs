/*
 * Recognises a length check in either of two syntactic forms by delegating to a plain
 * member-access parser and a conditional-access parser, and accepts a node when either one does.
 * GetNodes never yields child nodes, so callers rely on IsDesiredNode alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    public class EnumerableCommonLengthCheckParser : ISyntaxNodesParser
    {
        private readonly ISyntaxNodesParser _lengthParser = new EnumerableLengthCheckParser();
        private readonly ISyntaxNodesParser _conditionalLengthParser = new EnumerableConditionalLengthCheckParser();

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        /// <summary>
        /// The plain form is tried first; the conditional parser runs only when the plain one
        /// rejects the node.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            _lengthParser.IsDesiredNode(node, semanticModel, cancellationToken) ||
            _conditionalLengthParser.IsDesiredNode(node, semanticModel, cancellationToken);
    }
}
