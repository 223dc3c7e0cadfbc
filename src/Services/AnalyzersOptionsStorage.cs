using System.Collections.Concurrent;
using System.Collections.Immutable;

namespace Norrador.Core.Analyzers.Services;

/// <summary>
/// Хранилище опций анализаторов.
/// </summary>
public class AnalyzersOptionsStorage
{
    /// <summary>
    /// Single process-wide instance; the dictionary is concurrent, since analyzers of several
    /// projects register and read options at the same time.
    /// </summary>
    private static readonly AnalyzersOptionsStorage Instance = new();
    
    public static AnalyzersOptionsStorage Storage => Instance;

    private readonly ConcurrentDictionary<string, string> _projectsOptions = new ();

    private AnalyzersOptionsStorage()
    {
    }

    /// <summary>
    /// Добавляет опцию в хранилище.
    /// </summary>
    /// <param name="assemblyName">Имя сборки.</param>
    /// <param name="options">Опции.</param>
    public void AddPropertyOptions(string assemblyName, string options)
    {
        // The first options registered for an assembly are kept; later calls for the same name are
        // ignored.
        if (!_projectsOptions.ContainsKey(assemblyName))
        {
            _projectsOptions.TryAdd(assemblyName, options);
        }
    }
    
    /// <summary>
    /// Получает опцию из хранилища.
    /// </summary>
    /// <param name="assemblyName">Имя сборки.</param>
    public ImmutableDictionary<string, string> GetPropertyOption(string assemblyName)
    {
        // Unknown assemblies yield an empty dictionary rather than null.
        if (!_projectsOptions.TryGetValue(assemblyName, out var option))
        {
            return ImmutableDictionary<string, string>.Empty;
        }

        var immutableDictionaryBuilder = ImmutableDictionary.CreateBuilder<string, string>();
        // The result holds one entry keyed by the assembly name itself, not by individual option
        // names.
        immutableDictionaryBuilder.Add(assemblyName, option);
        return immutableDictionaryBuilder.ToImmutable();
    }
    
    /// <summary>
    /// Проверяет наличие опции в хранилище.
    /// </summary>
    /// <param name="assemblyName">Имя сборки.</param>
    public bool IsOptionsExist(string assemblyName) => _projectsOptions.ContainsKey(assemblyName);
}
