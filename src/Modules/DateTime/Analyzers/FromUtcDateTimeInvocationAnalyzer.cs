using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DateTime.Parsers;

namespace Norrador.Core.Analyzers.Modules.DateTime.Analyzers;

/// <summary>
/// Reports NORRADOR08002 only in projects that are not test projects.
/// </summary>
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class FromUtcDateTimeInvocationAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<FromUtcDateTimeInvocationParser, FromUtcDateTimeInvocationAnalyzerOptions>
{
	protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}
