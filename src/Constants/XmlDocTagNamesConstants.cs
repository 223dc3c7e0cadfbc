namespace Norrador.Core.Analyzers.Constants;

/// <summary>
/// Константы тегов документации
/// </summary>
public static class XmlDocTagNamesConstants
{
    /// <summary>
    /// Код главы "XmlDocSummary".
    /// </summary>
    public const string Summary = "summary";

    /// <summary>
    /// Код главы "Param".
    /// </summary>
    public const string Param = "param";

    /// <summary>
    /// Код главы "Returns".
    /// </summary>
    public const string Returns = "returns";

    /// <summary>
    /// Код главы "InheritDoc".
    /// </summary>
    public const string InheritDoc = "inheritdoc";
}
