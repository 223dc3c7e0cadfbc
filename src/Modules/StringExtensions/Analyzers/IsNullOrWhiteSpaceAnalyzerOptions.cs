using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.Analyzers
{
	/// <inheritdoc />
	public class IsNullOrWhiteSpaceAnalyzerOptions : AbstractAnalyzerOptions
	{
		/// <inheritdoc />
		protected override string Category => "Norrador.Extensions";

		/// <inheritdoc />
		protected override string Title => "Вызов string.IsNullOrWhiteSpace следует заменить на вызов метода расширения из пакета Norrador.Core.Extensions";

		/// <inheritdoc />
		public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.InvocationExpression };

		/// <inheritdoc />
		protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

		/// <inheritdoc />
		public override string DiagnosticId => "NORRADOR16005";
	}
}
