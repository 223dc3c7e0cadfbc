/*
 * Narrows the SuppressMessage filter to attributes that lack a named Justification argument.
 */
using System;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <summary>
/// Проверка наличия аргумента Justification
/// </summary>
public class SuppressMessageAttributeJustificationArgumentExistParser : SuppressMessageAttributeParser
{
    private const string ArgumentName = "Justification";

    /// <inheritdoc />
    protected override bool IsExpectedAttribute(AttributeSyntax attribute)
    {
        if (!base.IsExpectedAttribute(attribute))
        {
            return false;
        }

        // Only the named form counts. For example, ("Style", "IDE0001") is reported, while
        // ("Style", "IDE0001", Justification = "x") is not.
        return attribute.ArgumentList?.Arguments.Any(x => x.NameEquals != null
            && x.NameEquals.Name.ToString().Equals(
                ArgumentName,
                StringComparison.Ordinal)) is false;
    }
}
