/*
 * Configures the NORRADOR08002 rule, which checks invocation expressions for
 * DateOnly/TimeOnly.FromDateTime over UTC now.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.DateTime.Analyzers
{
	public class FromUtcDateTimeInvocationAnalyzerOptions : AbstractAnalyzerOptions
	{
		protected override string Category => "Norrador.DateTime";

		protected override string Title => "Возможно использование сервиса INorradorUtcTimeService";

		public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.InvocationExpression };
		
		/// <summary>
		/// Hidden severity keeps the diagnostic out of the error list, while the IDE can still
		/// offer FromUtcDateTimeInvocationCodeFix for it.
		/// </summary>
		protected override DiagnosticSeverity Severity => DiagnosticSeverity.Hidden;

		public override string DiagnosticId => "NORRADOR08002";
	}
}
