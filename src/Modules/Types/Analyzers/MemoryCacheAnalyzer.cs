/*
 * Flags parameter nodes for NORRADOR15005, with the matching logic in MemoryCacheParser and the
 * descriptor settings in MemoryCacheAnalyzerOptions, both supplied to the generic base class. This
 * class only narrows projects to OnlyNoTestsProjects and ties HasExpectedPackages to
 * INorradorMemoryCache being present.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Types.Parsers;

namespace Norrador.Core.Analyzers.Modules.Types.Analyzers
{
    /// <summary>
    /// Анализатор использования интерфейса INorradorMemoryCache
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class MemoryCacheAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<MemoryCacheParser, MemoryCacheAnalyzerOptions>
    {
        /// <summary>
        /// Full metadata name including the namespace; HasExpectedPackages passes it to
        /// TypeExistInCompilation, so a compilation that cannot resolve this type does not count as
        /// having the expected packages.
        /// </summary>
        private const string NorradorMemoryCacheMetadataName
            = "Norrador.Core.MemoryCache.INorradorMemoryCache";

        /// <inheritdoc cref="NorradorAbstractDiagnosticAnalyzer.ProjectsKinds" />
        protected override AnalyzingProjectsKinds ProjectsKinds =>
            AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <inheritdoc cref="NorradorAbstractDiagnosticAnalyzer.HasExpectedPackages" />
        protected override bool HasExpectedPackages(Compilation compilation)
             => TypeExistInCompilation(compilation, NorradorMemoryCacheMetadataName);
    }
}
