using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.StringExtensions.Parsers;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.Analyzers
{
	/// <inheritdoc />
	[DiagnosticAnalyzer(LanguageNames.CSharp)]
	public class IsNullOrWhiteSpaceInversionAnalyzer
		: AbstractSyntaxNodeDiagnosticAnalyzer<IsNullOrWhiteSpaceInversionParser, IsNullOrWhiteSpaceInversionAnalyzerOptions>
	{
		/// <inheritdoc />
		protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

		/// <inheritdoc />
		protected override bool HasExpectedPackages(Compilation compilation) =>
			TypeExistInCompilation(compilation,
				"Norrador.Core.Extensions.StringExtensions.StringExtensions");
	}
}
