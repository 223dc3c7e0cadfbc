/*
 * Offers the NORRADOR08001 fix. For each flagged member access it creates a
 * UtcNowAccessExpressionCodeAction, which injects INorradorUtcTimeService and replaces the access
 * with CurrentDateTime on it.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.DateTime.CodeActions;

namespace Norrador.Core.Analyzers.Modules.DateTime.CodeFixes;

/// <summary>
/// Fix for NORRADOR08001; replaces X.UtcNow with CurrentDateTime on an injected
/// INorradorUtcTimeService field.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class UtcNowAccessExpressionCodeFix : NorradorAbstractCodeFixProvider<MemberAccessExpressionSyntax>
{
	private const string Title = "Использовать сервис INorradorUtcTimeService.CurrentDateTime";
		
	/// <summary>
	/// Obsolete with error set to true makes direct construction a compile error; MEF builds the
	/// provider through this ImportingConstructor.
	/// </summary>
	[ImportingConstructor]
	[Obsolete(@"This exported object must be obtained through the MEF export provider.", true)]
	public UtcNowAccessExpressionCodeFix()
	{
	}

	/// <summary>
	/// Must equal UtcNowAccessExpressionAnalyzerOptions.DiagnosticId; NORRADOR08003 goes to
	/// DateTimeNowAccessExpressionCodeFix, which uses the same code action.
	/// </summary>
	public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR08001");

	protected override CodeAction CreateCodeAction(Document document, MemberAccessExpressionSyntax node, Diagnostic diagnostic)
		=> new UtcNowAccessExpressionCodeAction(document, node, Title);
}
