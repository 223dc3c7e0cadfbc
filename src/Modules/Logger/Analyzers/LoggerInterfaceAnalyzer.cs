/*
 * Wires LoggerInterfaceParser and LoggerInterfaceAnalyzerOptions into the syntax-node analyzer
 * base for rule NORRADOR10001, limited to projects the base classifies as non-test.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Logger.Parsers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class LoggerInterfaceAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<LoggerInterfaceParser,
    LoggerInterfaceAnalyzerOptions>
{
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}
