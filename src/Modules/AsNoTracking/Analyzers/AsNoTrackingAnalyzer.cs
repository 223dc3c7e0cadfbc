/*
 * Provides diagnostic NORRADOR02003 by pairing AsNoTrackingParser with AsNoTrackingAnalyzerOptions
 * through the generic base, which runs the analysis. It is limited to the OnlyNoTestsProjects
 * project kind.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.AsNoTracking.Parsers;

namespace Norrador.Core.Analyzers.Modules.AsNoTracking.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
[UsedImplicitly]
public class AsNoTrackingAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<AsNoTrackingParser, AsNoTrackingAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}
