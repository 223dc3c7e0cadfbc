using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DateTime.Parsers;

namespace Norrador.Core.Analyzers.Modules.DateTime.Analyzers;

/// <summary>
/// Runs only outside test projects and only when INorradorUtcTimeService is in the compilation, so
/// the suggested replacement can always be resolved.
/// </summary>
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class UtcNowAccessExpressionAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<UtcNowAccessExpressionParser, UtcNowAccessExpressionAnalyzerOptions>
{
	private const string NorradorTimeServiceInterfaceFullName = "Norrador.Core.Hosting.NorradorTime.INorradorUtcTimeService";

	protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

	protected override bool HasExpectedPackages(Compilation compilation) => 
		NorradorAbstractDiagnosticAnalyzer.TypeExistInCompilation(compilation, NorradorTimeServiceInterfaceFullName);
}
