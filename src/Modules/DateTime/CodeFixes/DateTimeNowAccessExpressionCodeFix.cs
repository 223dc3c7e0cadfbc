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
/// Fix for NORRADOR08003, the X.Now rule; it reuses the UtcNow code action, so the access is
/// rewritten to CurrentDateTime on the injected service.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class DateTimeNowAccessExpressionCodeFix : NorradorAbstractCodeFixProvider<MemberAccessExpressionSyntax>
{
	private const string Title = "Использовать INorradorUtcTimeService.CurrentDateTime";
		
	/// <summary>
	/// The parameterless constructor is for MEF composition only; the error-level Obsolete stops
	/// direct construction.
	/// </summary>
	[ImportingConstructor]
	[Obsolete(@"This exported object must be obtained through the MEF export provider.", true)]
	public DateTimeNowAccessExpressionCodeFix()
	{
	}

	public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR08003");

	protected override CodeAction CreateCodeAction(Document document, MemberAccessExpressionSyntax node, Diagnostic diagnostic)
		=> new UtcNowAccessExpressionCodeAction(document, node, Title);
}
