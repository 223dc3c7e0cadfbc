/*
 * Reports blank returns tags that have no documentation text available. It is limited to nodes
 * that resolve to a method symbol for which HasReturnValue holds.
 */
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

public class XmlDocEmptyReturnsTagParser : AbstractXmlDocTagParser
{
    protected override string[] TagNames => new[] {"returns"};

    protected override bool IsDesiredNodeInternal(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // A node that does not resolve to a method symbol gives null and is rejected before any
        // tags are read.
        var method = node.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken);
        return method != null && method.HasReturnValue(semanticModel);
    }
}
