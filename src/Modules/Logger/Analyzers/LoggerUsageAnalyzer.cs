/*
 * Wires LoggerUsageParser and LoggerUsageAnalyzerOptions into the syntax-node analyzer base for
 * rule NORRADOR10002, the missing log-level check, limited to non-test projects.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Logger.Parsers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class LoggerUsageAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<LoggerUsageParser, LoggerUsageAnalyzerOptions>
{
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}
