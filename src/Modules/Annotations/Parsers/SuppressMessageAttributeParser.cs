/*
 * Selects SuppressMessage attributes whose first argument, the category, is a literal that does
 * not contain the denied category name in any letter case. The derived Justification parsers apply
 * their own checks on top of this one.
 */
using System;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Annotations.Parsers;

/// <summary>
/// Парсер атрибута SuppressMessage
/// </summary>
public class SuppressMessageAttributeParser : AbstractAnnotationsParser
{
    private const string DeniedCategoryName = "resharper";

    /// <inheritdoc />
    protected override string AnnotationName => "SuppressMessage";

    /// <inheritdoc />
    protected override bool IsExpectedAttribute(AttributeSyntax attribute)
    {
        // A missing argument list, or a first argument that is not a literal, such as a constant,
        // excludes the attribute.
        var argumentExpression = attribute.ArgumentList?.Arguments.FirstOrDefault()?.Expression;
        if (argumentExpression is not LiteralExpressionSyntax firstArgumentExpression)
        {
            return false;
        }

        // A case-insensitive substring test on the literal's source text, so a category that only
        // starts with or contains the denied name is excluded too.
        return firstArgumentExpression.ToString().IndexOf(DeniedCategoryName, StringComparison.OrdinalIgnoreCase) < 0;
    }
}
