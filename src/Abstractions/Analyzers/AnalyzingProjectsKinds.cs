namespace Norrador.Core.Analyzers.Abstractions.Analyzers;

/// <summary>
/// Виды анализируемых проектов.
/// </summary>
public enum AnalyzingProjectsKinds
{
    /// <summary>
    /// Все кода проекта.
    /// </summary>
    AllProjects,

    /// <summary>
    /// Только код тестового проекта.
    /// </summary>
    OnlyTestsProjects,

    /// <summary>
    /// Весь код, кроме кода тестового проекта.
    /// </summary>
    OnlyNoTestsProjects
}
