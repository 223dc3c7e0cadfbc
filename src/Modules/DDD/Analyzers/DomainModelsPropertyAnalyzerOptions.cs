using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
	/// <summary>
	/// Options for the domain-model property rule; each property declaration is checked, and a hit
	/// is reported as an error under NORRADOR07006.
	/// </summary>
	public class DomainModelsPropertyAnalyzerOptions : AbstractAnalyzerOptions
	{
		protected override string Category => "Norrador.DDD";

		protected override string Title => "Свойства доменной модели должны иметь приватный set-метод";

		public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.PropertyDeclaration };

		protected override DiagnosticSeverity Severity => DiagnosticSeverity.Error;

		public override string DiagnosticId => "NORRADOR07006";
	}
}
