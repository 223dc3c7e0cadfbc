/*
 * Builds text for generated XML documentation comments: summary sentences citing a class through a
 * cref, and an inheritdoc tag body whose cref attribute is optional.
 */
namespace Norrador.Core.Analyzers.Constants;

public static class InterpolationConstants
{
    public static string ConstructorSummaryText(string className)
        => "Инициализирует новый экземпляр класса <see cref=\"" + GetXmlEscapedString(className) + "\" />";

    public static string ValidatorConstructorSummaryText(string className)
        => "Задает правила валидации для <see cref=\"" + GetXmlEscapedString(className) + "\" />";

    public static string ValidatorTypeSummaryText(string className)
        => "Представляет валидатор для <see cref=\"" + GetXmlEscapedString(className) + "\" />";

    public static string InheritdocText(bool isExplicit, string crefText)
        => "inheritdoc" + (isExplicit ? $" cref=\"{GetXmlEscapedString(crefText)}\"" : string.Empty) + " ";

    /// <summary>
    /// List&lt;T&gt; becomes List{T}, the cref spelling that keeps the generated XML valid.
    /// </summary>
    private static string GetXmlEscapedString(string text) => text.Replace("<", "{").Replace(">", "}");
}
