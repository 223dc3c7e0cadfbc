/*
 * Loads a typed options model from JSON text at most once per instance. The text comes either
 * directly or from a diagnostic's first property value. The section named by SectionName is
 * deserialized into TOptions, and a subclass hook runs after a successful load.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Models;

namespace Norrador.Core.Analyzers.Abstractions.AdditionalOptions;

/// <summary>
/// Абстрактный класс для получения параметров анализаторов из файла
/// </summary>
/// <typeparam name="TOptions">Параметры анализатора</typeparam>
public abstract class AbstractAdditionalOptionsProvider<TOptions> : IOptionsProvider
    where TOptions : IAdditionalOptionsModel, new()
{
    /// <summary>
    /// Set only after a section has been loaded, so text that lacks the section leaves a later call
    /// free to load.
    /// </summary>
    private bool _isInitialized;

    protected TOptions Options { get; set; } = new();

    /// <summary>
    /// Название раздела конфигурации параметров
    /// </summary>
    protected abstract string SectionName { get; }

    public void SetAnalyzerOptions(Diagnostic diagnostic)
    {
        // With no properties, FirstOrDefault yields a default pair whose Value is null, which the
        // text overload ignores.
        var optionsText = diagnostic.Properties.FirstOrDefault().Value;

        SetAnalyzerOptions(optionsText);
    }

    public void SetAnalyzerOptions(string optionsText)
    {
        // After one successful load, later calls return here even when they pass different text.
        if (string.IsNullOrEmpty(optionsText) || _isInitialized)
        {
            return;
        }

        var parsed = JsonNode.Parse(optionsText);
        var optionsSection = parsed?[SectionName];

        if (optionsSection is null)
        {
            return;
        }

        var options = optionsSection.Deserialize<TOptions>();
        Options = options ?? new TOptions();

        _isInitialized = true;

        OnPostInitializeAction();
    }

    protected virtual void OnPostInitializeAction()
    {
    }
}
