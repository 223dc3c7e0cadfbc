using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Utils;

/// <summary>
/// Сервис генерации уникальных имен
/// </summary>
public static class UniqueNamingService
{
    /// <summary>
    /// Const so it can serve as the optional parameter default below.
    /// </summary>
    private const string EmptyString = "";

    /// <summary>
    /// Получает уникальное имя параметра метода
    /// </summary>
    /// <param name="method">Метод</param>
    /// <param name="expectedParameter">Ожидаемый параметр</param>
    public static string GetUniqueMethodParameterName(MethodDeclarationSyntax method, string expectedParameter)
    {
        // Without a method there is nothing to clash with, so the requested name is returned
        // unchanged.
        if (method == null)
        {
            return expectedParameter;
        }

        var existingParameters = method.ParameterList.Parameters
            .Select(parameter => parameter.Identifier.ValueText).ToList();
        return GetUniqueName(expectedParameter, existingParameters);
    }

    /// <summary>
    /// Получает уникальное имя идентификатора
    /// </summary>
    /// <param name="semanticModel"> Семантическая модель</param>
    /// <param name="typeName">Имя типа идентификатора, для которого будет сформировано имя</param>
    /// <param name="span">Позиция идентификатора</param>
    /// <param name="defaultName"> Имя по умолчанию, если заполнено</param>
    public static string GetUniqueIdentifierName(SemanticModel semanticModel, string typeName, int span,
        string defaultName = EmptyString)
    {
        // Pieces come last-word first, so suggestions grow from the tail: "HttpClientFactory"
        // gives "factory", "clientFactory", "httpClientFactory".
        var namePieces = SplitNamePieces(typeName).ToList();
        var suggestions = namePieces
            .Select((_, i) =>
            {
                // Reversing the taken pieces restores original word order before the first letter
                // is lowered.
                var name = string.Join(string.Empty, namePieces.Take(i + 1).Reverse());
                return $"{char.ToLower(name[0])}{name.Substring(1)}";
            });

        if (!string.IsNullOrWhiteSpace(defaultName))
        {
            // An explicit default name is tried before any suggestion derived from the type name.
            suggestions = suggestions.Prepend(defaultName);
        }

        // Returns null when every candidate is already visible at the position; there is no
        // numeric fallback here.
        return suggestions
            .FirstOrDefault(name => !semanticModel.LookupSymbols(span, name: name).Any());
    }

    /// <summary>
    /// Получает уникальное имя для переменной/поля/свойства
    /// </summary>
    /// <param name="unit">Элемент синтаксиса</param>
    /// <param name="declarationSyntax">Синтаксис объявления члена</param>
    /// <param name="semanticModel">Семантическая модель</param>
    /// <param name="typeName">Имя типа идентификатора, для которого будет сформировано имя</param>
    /// <param name="defaultName">Имя если заполнено, по умолчанию</param>
    public static string GetMemberInstanceName(SyntaxNode unit, MemberDeclarationSyntax? declarationSyntax,
        SemanticModel semanticModel, string typeName, string defaultName)
    {
        if (declarationSyntax != null)
        {
            return declarationSyntax.GetNodeName();
        }

        // The position just after the type's opening brace is used so the lookup sees the members
        // in scope inside the type.
        var typeSyntax = unit.FindDown<TypeDeclarationSyntax>();
        return typeSyntax != null
            ? GetUniqueIdentifierName(semanticModel, typeName, typeSyntax.OpenBraceToken.Span.Start + 1, defaultName)
            : string.Empty;
    }

    /// <summary>
    /// Splits before each uppercase letter except at the start; digits and lowercase stay attached
    /// to the preceding piece.
    /// </summary>
    private static IEnumerable<string> SplitNamePieces(string typeName)
        => Regex.Split(typeName, "(?<!^)(?=[A-Z])").Reverse();

    private static string GetUniqueName(string expectedParameter, ICollection<string> existingNames)
    {
        var i = 0;
        var resultName = expectedParameter ?? EmptyString;
        // Appends 1, 2, … until free, e.g. "token" with "token" and "token1" taken gives "token2".
        while (existingNames.Contains(resultName))
        {
            i++;
            resultName = $"{expectedParameter}{i}";
        }

        return resultName;
    }
}
