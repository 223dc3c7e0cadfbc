namespace Norrador.Core.Analyzers.Abstractions.Models;

/// <summary>
/// Интерфейс модели параметров анализатора из файла
/// </summary>
public interface IAdditionalOptionsModel
{
    /// <summary>
    /// Проверяет, что параметры не пустые
    /// </summary>
    bool IsNotEmpty();
}
