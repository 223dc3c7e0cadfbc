using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Inheritdoc;

/// <summary>
/// Reports an inheritdoc tag on a type whose every ancestor gives no useful documentation:
/// controllers, marker-like interfaces and interfaces from the listed namespaces.
/// </summary>
public class XmlDocNonsensicalInheritDocTagParser : ISyntaxNodesParser
{
    /// <summary>
    /// Compared with StartsWith, so "IEnumerable" also covers generic and longer names that begin
    /// with it.
    /// </summary>
    private static readonly string[] TypesNamesWithNonsensicalDocumentation =
    {
        "IEnumerable", "IDisposable", "IAsyncDisposable", "IEntityGuidId"
    };

    /// <summary>
    /// Compared as namespace prefixes, so nested namespaces are covered too.
    /// </summary>
    private static readonly string[] DeprecatedNamespaceNames =
    {
        "Norrador.Core.BaseDomainModels",
        "MassTransit",
        "RabbitMQ.Client.Core.DependencyInjection"
    };

    public IEnumerable<SyntaxNode> GetNodes(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    /// <summary>
    /// Controllers are reported before ancestors are looked at, even when they have no base types.
    /// </summary>
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // В случае, если тега inheritdoc нет - неудачного его применения нет.
        if (node is not TypeDeclarationSyntax declarationSyntax ||
            declarationSyntax.GetInheritDocTag() == null)
            return false;

        // Контроллеры и их имена в документации не нуждаются.
        if (declarationSyntax.IsController(semanticModel, cancellationToken))
            return true;

        var typeSymbol =
            semanticModel.GetDeclaredSymbol(declarationSyntax, cancellationToken) as ITypeSymbol;
        if (typeSymbol == null)
            return false;

        // With no ancestors All would be true; this check keeps such types from being reported.
        var baseTypes = typeSymbol.GetAllBaseTypes(false, true).ToList();
        // Если предков нет, тег здесь не проверяется.
        if (!baseTypes.Any())
            return false;

        // Если все предки попадают в одну из бессмысленных условий - inheritdoc в нём не имеет смысла.
        return baseTypes.All(ContainsInNonsensicalTypes);
    }

    /// <summary>
    /// A listed name matches any type kind, while the namespace rule applies only to interfaces.
    /// Ordinal comparison keeps the match case-sensitive.
    /// </summary>
    private static bool ContainsInNonsensicalTypes(INamedTypeSymbol namedType)
    {
        // Предок бесполезен для inheritdoc, если его имя из списка или это интерфейс из устаревших пространств имён.
        return TypesNamesWithNonsensicalDocumentation
                   .Any(type => namedType.Name.StartsWith(type, StringComparison.Ordinal)) ||
               namedType.TypeKind == TypeKind.Interface &&
               DeprecatedNamespaceNames.Any(name =>
                   namedType.ContainingNamespace.ToString().StartsWith(name, StringComparison.Ordinal));
    }
}
