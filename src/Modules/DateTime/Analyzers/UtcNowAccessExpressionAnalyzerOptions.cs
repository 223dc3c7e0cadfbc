using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.DateTime.Analyzers
{
	/// <summary>
	/// Options for the UtcNow rule; each simple member access is checked and a hit is a warning
	/// under NORRADOR08001.
	/// </summary>
	public class UtcNowAccessExpressionAnalyzerOptions : AbstractAnalyzerOptions
	{
		protected override string Category => "Norrador.DateTime";

		protected override string Title => "Для получения значения текущих значений даты и времени UTC, следует использовать сервис INorradorUtcTimeService";

		public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.SimpleMemberAccessExpression };
		
		protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

		public override string DiagnosticId => "NORRADOR08001";
	}
}
