using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers;

/// <summary>
/// Runs only outside test projects, and only when the compilation contains the INorradorDomainModel
/// interface, so projects without the domain base models see nothing.
/// </summary>
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class DomainModelsPropertyInitializerAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelsPropertyInitializerParser, DomainModelsPropertyInitializerAnalyzerOptions>
{
	protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

	protected override bool HasExpectedPackages(Compilation compilation) => NorradorAbstractDiagnosticAnalyzer.TypeExistInCompilation(
		compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");
}
