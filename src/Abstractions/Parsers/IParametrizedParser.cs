namespace Norrador.Core.Analyzers.Abstractions.Parsers;

/// <summary>
/// Параметризированный парсер синтаксического дерева.
/// </summary>
public interface IParametrizedParser : ISyntaxNodesParser
{
    /// <summary>
    /// Установка параметров для парсера
    /// </summary>
    /// <param name="optionsText">Текст параметров анализатора</param>
    void SetOptions(string optionsText);
}
