using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Performance.Parsers;
using SyntaxKind = Microsoft.CodeAnalysis.CSharp.SyntaxKind;

namespace Norrador.Core.Analyzers.Modules.Performance.Analyzers
{
    /// <inheritdoc />
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    [UsedImplicitly]
    public class PerformanceLoopAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<PerformanceLoopParser, PerformanceLoopAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }
}
