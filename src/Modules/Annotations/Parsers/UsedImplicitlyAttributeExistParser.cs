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
    /// These constants are not read by any code in this class.
    /// </summary>
    private const string BaseInterfaceName = "IAsyncMessageHandler";
    private const string UsedImplicitlyAttributeName = "UsedImplicitly";

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }
}
