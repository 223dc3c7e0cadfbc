/*
 * Flags members whose inheritdoc tag has nothing to inherit. IsDesiredNode accepts interfaces and
 * constructors that carry the tag outright. For other members it resolves the enclosing type's
 * base types through GetBaseTypes and inspects the base type declarations for types, or the
 * same-named base members for properties and methods. A node is reported only when every found
 * declaration exists in source and none has a documentation comment. GetNodes contributes nothing;
 * all the logic sits in IsDesiredNode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Inheritdoc;

public class XmlDocDeniedInheritDocTagParser : ISyntaxNodesParser
{
    /// <summary>
    /// A property or method with one of these names is skipped by name alone, whatever its
    /// signature.
    /// </summary>
    private static readonly string[] ObjectMethodsNames = {"Equals", "GetHashCode", "ToString"};

    public IEnumerable<SyntaxNode> GetNodes(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        if (node is not MemberDeclarationSyntax declarationSyntax ||
            declarationSyntax.GetInheritDocTag() == null)
            return false;

        // Теги inheritdoc в интерфейсах и констукторах классов не имеют смысла.
        if (declarationSyntax is InterfaceDeclarationSyntax or ConstructorDeclarationSyntax)
            return true;

        var baseTypes = GetBaseTypes(declarationSyntax, semanticModel, cancellationToken);
        // If no type symbol can be resolved, the node is left unreported.
        if (baseTypes == null)
            return false;

        // Если описание класса нельзя взять из его предков, inheritdoc в нём не имеет смысла.
        if (declarationSyntax is BaseTypeDeclarationSyntax)
            return IsTypeNeedSummary(baseTypes, cancellationToken);

        // Из прочих членов проверяются только свойства и методы.
        if (declarationSyntax is not PropertyDeclarationSyntax and not MethodDeclarationSyntax)
            return false;

        // Если информацию по описанию свойства или метода брать неоткуда, inheritdoc в нём не имеет смысла.
        return IsMemberNeedSummary(declarationSyntax, baseTypes, cancellationToken);
    }

    private static bool IsMemberNeedSummary(
        SyntaxNode node,
        IEnumerable<INamedTypeSymbol> baseTypes,
        CancellationToken cancellationToken)
    {
        var nodeName = node switch
        {
            PropertyDeclarationSyntax property => property.Identifier.ValueText,
            MethodDeclarationSyntax method => method.Identifier.ValueText,
            _ => string.Empty
        };
        // Методы объекта не проверяются.
        if (string.IsNullOrEmpty(nodeName) || ObjectMethodsNames.Contains(nodeName))
            return false;

        // Members are gathered from every base type by name, so overloads count too. Example: if a
        // base Run has a doc comment, ParentsHasNotDocumentation is false and the tag is kept. If
        // no base declares Run, the array is empty and the result is true.
        var members = baseTypes
            .SelectMany(x => x.GetMembers(nodeName))
            .Select(x => x == null ? null : GetSymbolDeclaredSyntax(x, cancellationToken))
            .ToArray();
        // Если у предков нет нужного метода или свойства либо все они без документации, inheritdoc в нём не имеет смысла.
        return !members.Any(x => x == null) && ParentsHasNotDocumentation(members);
    }

    private static bool IsTypeNeedSummary(
        IEnumerable<INamedTypeSymbol> baseTypes,
        CancellationToken cancellationToken)
    {
        // With no base types the array is empty and the result is true.
        var members = baseTypes
            .Select(x => GetSymbolDeclaredSyntax(x, cancellationToken))
            .ToArray();
        // A base type declared only in metadata has no syntax, so it yields null and makes the
        // result false.
        return !members.Any(x => x == null) && ParentsHasNotDocumentation(members);
    }

    private static IEnumerable<INamedTypeSymbol> GetBaseTypes(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        // For a member, this is the nearest enclosing type declaration.
        var baseTypeDeclarationSyntax =
            node as BaseTypeDeclarationSyntax ??
            node.FindFirstParent<BaseTypeDeclarationSyntax>(int.MaxValue);
        return baseTypeDeclarationSyntax
            .GetSymbol<ITypeSymbol>(semanticModel, cancellationToken)
            ?.GetAllBaseTypes(true, baseTypeDeclarationSyntax is RecordDeclarationSyntax);
    }

    private static bool ParentsHasNotDocumentation(SyntaxNode[] nodes)
    {
        return nodes.All(x => string.IsNullOrEmpty(x?.GetDocumentationComment()));
    }

    private static SyntaxNode? GetSymbolDeclaredSyntax(ISymbol symbol, CancellationToken cancellationToken)
    {
        // Only the first declaring reference is read, so for a partial type only one part's
        // documentation comment is checked.
        return symbol
            .DeclaringSyntaxReferences.FirstOrDefault()
            ?.GetSyntax(cancellationToken);
    }
}
