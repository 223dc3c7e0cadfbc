/*
 * Base for parsers that flag attributes by name on member declarations. A derived class supplies
 * the exact attribute name and a per-attribute predicate. IsDesiredNode and GetLocations both run
 * the same filter: the node is reported when any attribute matches, with one location per matching
 * attribute. GetNodes yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers.Abstractions;

public abstract class AbstractAnnotationsParser : ISyntaxNodesLocator
{
    /// <summary>
    /// Compared ordinally with the attribute name as written, so "SuppressMessage" does not match
    /// "SuppressMessageAttribute" or a namespace-qualified name.
    /// </summary>
    protected abstract string AnnotationName { get; }

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node,  SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    /// <inheritdoc />
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return GetExpectedAttributes(node).IsNotNullOrEmpty();
    }

    /// <inheritdoc />
    public IEnumerable<Location> GetLocations(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return GetExpectedAttributes(node).Select(x => x.GetLocation());
    }

    private IEnumerable<AttributeSyntax> GetExpectedAttributes(SyntaxNode node)
    {
        // Nodes that are not member declarations, such as statements, yield no attributes and are
        // never reported.
        if (node is not MemberDeclarationSyntax memberDeclarationSyntax)
        {
            return Enumerable.Empty<AttributeSyntax>();
        }

        // The name check runs first, so derived predicates only see attributes already named
        // AnnotationName.
        return memberDeclarationSyntax.AttributeLists
            .SelectMany(x => x.Attributes)
            .Where(x => x.Name.ToString().Equals(
                AnnotationName,
                StringComparison.Ordinal)
                && IsExpectedAttribute(x));
    }

    protected abstract bool IsExpectedAttribute(AttributeSyntax attribute);
}
