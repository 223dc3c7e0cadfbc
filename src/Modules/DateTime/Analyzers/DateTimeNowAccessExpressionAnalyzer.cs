/*
 * Binds DateTimeNowAccessExpressionParser to its options, so X.Now accesses on an
 * INorradorTimeService-typed receiver become NORRADOR08003 warnings; unlike
 * UtcNowAccessExpressionAnalyzer it does not override HasExpectedPackages.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DateTime.Parsers;

namespace Norrador.Core.Analyzers.Modules.DateTime.Analyzers
{
	/// <summary>
	/// Reports NORRADOR08003 only in projects that are not test projects.
	/// </summary>
	[DiagnosticAnalyzer(LanguageNames.CSharp)]
	public class DateTimeNowAccessExpressionAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DateTimeNowAccessExpressionParser, DateTimeNowAccessExpressionAnalyzerOptions>
	{
		protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
	}
}
