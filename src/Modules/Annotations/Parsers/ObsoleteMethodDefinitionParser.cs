/*
 * Flags a method declaration that is not obsolete itself while a definition it resolves to through
 * the semantic model carries an attribute named Obsolete. Only IsDesiredNode does work; GetNodes
 * returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <inheritdoc />
public class ObsoleteMethodDefinitionParser : ISyntaxNodesParser
{
    private const string ObsoleteAttributeName = "Obsolete";

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    /// <inheritdoc />
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // Non-method nodes and methods already marked obsolete are rejected before the semantic
        // lookup runs.
        if (node is not MethodDeclarationSyntax method
            || method.IsObsolete())
        {
            return false;
        }

        // True when at least one returned definition has the attribute; an empty set of
        // definitions gives false.
        return method
            .GetMethodDefinitions(semanticModel, cancellationToken)
            .Any(x => x.ContainsAttributeName(ObsoleteAttributeName));
    }
}
