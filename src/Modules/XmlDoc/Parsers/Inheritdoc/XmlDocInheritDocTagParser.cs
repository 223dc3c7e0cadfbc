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
/// Reports a class whose inheritdoc tag has no cref attribute while the class implements
/// interfaces, so the source of the inherited text is ambiguous.
/// </summary>
public class XmlDocInheritDocTagParser : ISyntaxNodesParser
{
    /// <summary>
    /// Matched by simple name only, so a same-named type in any namespace is also skipped.
    /// </summary>
    private static readonly string[] IgnoredBaseTypesNames = {"IDisposable", "IAsyncDisposable"};

    public IEnumerable<SyntaxNode> GetNodes(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        return Enumerable.Empty<SyntaxNode>();
    }

    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // Объявления интерфесов полезными не признаём: в них только сигнатуры членов - для анализаторов там делать нечего.
        if (node is not ClassDeclarationSyntax declarationSyntax)
            return false;

        // A class whose symbol cannot be resolved is not reported.
        var typeSymbol = semanticModel.GetDeclaredSymbol(declarationSyntax, cancellationToken) as ITypeSymbol;
        if (typeSymbol == null)
            return false;

        // Отсеиваем классы, не наследующие ни один интерфейс.
        if (!typeSymbol.Interfaces.Any())
            return false;

        // Unlike the denied-tag parser, here the first flag is false and the second is true for
        // every class.
        var baseTypes = typeSymbol.GetAllBaseTypes(false, true).ToList();
        // Классы, среди предков которых есть IDisposable или IAsyncDisposable, пропускаем.
        if (baseTypes.Any(t => IgnoredBaseTypesNames.Contains(t.Name)))
            return false;

        var tag = declarationSyntax.GetInheritDocTag();

        // Нужен тег inheritdoc без атрибута cref.
        return tag is not null && !tag.Attributes.OfType<XmlCrefAttributeSyntax>().Any();
    }
}
