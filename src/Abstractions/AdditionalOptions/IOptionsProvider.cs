/*
 * Declares the two ways options text reaches a provider: directly, or through a diagnostic.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions.AdditionalOptions;

/// <summary>
/// Интерфейс провайдера параметров
/// </summary>
public interface IOptionsProvider
{
    void SetAnalyzerOptions([NotNull] Diagnostic diagnostic);

    void SetAnalyzerOptions(string optionsText);
}
