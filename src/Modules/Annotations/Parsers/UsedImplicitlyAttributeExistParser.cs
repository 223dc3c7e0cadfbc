using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <inheritdoc />
public class UsedImplicitlyAttributeExistParser : ISyntaxNodesParser
{
    /// <summary>
    /// Handlers of this interface are created by the message bus, never by name in code.
    /// </summary>
    private const string BaseInterfaceName = "IAsyncMessageHandler";
    private const string UsedImplicitlyAttributeName = "UsedImplicitly";

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    /// <summary>
    /// A class without UsedImplicitly that implements the handler interface anywhere in its
    /// hierarchy.
    /// </summary>
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var symbol = node.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken);

        return symbol is not null
               && !symbol.ContainsAttributeName(UsedImplicitlyAttributeName)
               && symbol.GetAllBaseTypes(withFullHierarchy: true)
                   .Any(x => x.Name.Equals(BaseInterfaceName, StringComparison.Ordinal));
    }
}
