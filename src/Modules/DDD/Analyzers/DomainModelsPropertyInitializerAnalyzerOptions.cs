using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
	/// <summary>
	/// Options for the rule on a private setter with no method that sets the value; reported as a
	/// warning under NORRADOR07004 for each property declaration.
	/// </summary>
	public class DomainModelsPropertyInitializerAnalyzerOptions : AbstractAnalyzerOptions
	{
		protected override string Category => "Norrador.DDD";

		protected override string Title => "Свойство доменной модели имеет приватный setter, при отсутствии метода, устанавливающего его значения";

		public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.PropertyDeclaration };
		
		protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

		public override string DiagnosticId => "NORRADOR07004";
	}
}
