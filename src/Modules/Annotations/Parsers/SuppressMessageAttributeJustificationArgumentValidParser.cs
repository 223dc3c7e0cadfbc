/*
 * Narrows the SuppressMessage filter to attributes whose named Justification argument is present
 * but unusable: a non-literal expression, a null literal, or a string that is blank once its
 * quotes are removed.
 */
using System;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <summary>
/// Проверка валидности содержимого аргумента Justification
/// </summary>
public class SuppressMessageAttributeJustificationArgumentValidParser : SuppressMessageAttributeParser
{
    private const string ArgumentName = "Justification";

    /// <inheritdoc />
    protected override bool IsExpectedAttribute(AttributeSyntax attribute)
    {
        if (!base.IsExpectedAttribute(attribute))
        {
            return false;
        }

        var justificationArgument = attribute.ArgumentList?.Arguments.FirstOrDefault(x => x.NameEquals != null
            && x.NameEquals.Name.ToString().Equals(
                ArgumentName,
                StringComparison.Ordinal));

        // With no Justification argument this returns false, so this parser and the existence
        // parser never flag the same attribute.
        if (justificationArgument?.NameEquals is null)
        {
            return false;
        }

        // Any non-literal value, such as a constant or a nameof expression, is treated as invalid,
        // as is the null literal.
        if (justificationArgument.Expression is not LiteralExpressionSyntax expressionSyntax
            || expressionSyntax.IsKind(SyntaxKind.NullLiteralExpression))
        {
            return true;
        }

        // All double quotes are stripped from the source text. "" and "   " become blank and are
        // reported, while "n/a" is accepted.
        var valueText = expressionSyntax.ToString().Replace("\"", string.Empty);

        return string.IsNullOrWhiteSpace(valueText);
    }
}
