using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <inheritdoc />
public class PragmaWarningParser : ISyntaxNodesLocator
{
    /// <summary>
    /// CS0618 is the compiler's obsolete-member warning. A directive naming it anywhere in its code
    /// list is skipped, even when other codes are listed with it.
    /// </summary>
    private const string IgnoredErrorCode = "CS0618";

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    /// <inheritdoc />
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return GetLocations(node, semanticModel, cancellationToken).IsNotNullOrEmpty();
    }

    /// <inheritdoc />
    public IEnumerable<Location> GetLocations(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        if (node is not MemberDeclarationSyntax memberDeclaration)
        {
            return Enumerable.Empty<Location>();
        }

        // Leading trivia covers directives written just above the member, including those above
        // its attributes.
        var directives = memberDeclaration.GetLeadingTrivia().Where(IsPragmaDisable).ToList();

        // Expression-bodied methods and all other member kinds have only their leading trivia
        // checked. Directives inside property or constructor bodies are not scanned.
        if (memberDeclaration is MethodDeclarationSyntax { Body: not null } methodDeclaration)
        {
            directives.AddRange(methodDeclaration.Body.DescendantTrivia()
                .Where(IsPragmaDisable));
        }

        return directives.IsNullOrEmpty() ? Enumerable.Empty<Location>() : directives.Select(x => x.GetLocation());
    }

    private static bool IsPragmaDisable(SyntaxTrivia trivia)
    {
        return trivia.GetStructure() is PragmaWarningDirectiveTriviaSyntax pragmaWarningDirectiveTrivia
               && pragmaWarningDirectiveTrivia.DisableOrRestoreKeyword.IsKind(SyntaxKind.DisableKeyword)
               && !pragmaWarningDirectiveTrivia.ErrorCodes.Any(x => x.ToString()
                   .Equals(IgnoredErrorCode, StringComparison.Ordinal));
    }
}
