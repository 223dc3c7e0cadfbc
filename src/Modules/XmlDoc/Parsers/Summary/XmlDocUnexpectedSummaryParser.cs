using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Summary
{
    /// <summary>
    /// Reports no nodes at all: GetNodes always returns an empty sequence.
    /// </summary>
    public class XmlDocUnexpectedSummaryParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes (SyntaxNode node,
                                                 SemanticModel semanticModel, System.Threading.CancellationToken cancellationToken) =>
            [
            ];
    }
}
