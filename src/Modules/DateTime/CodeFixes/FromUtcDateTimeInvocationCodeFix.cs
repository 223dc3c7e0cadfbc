/*
 * Offers the NORRADOR08002 fix. For each flagged invocation the provider creates a
 * FromUtcDateTimeInvocationCodeAction, which injects INorradorUtcTimeService and swaps the call
 * for CurrentDate or CurrentTime.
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
/// Fix for NORRADOR08002; replaces DateOnly/TimeOnly.FromDateTime(UTC now) with a member of the
/// injected UTC time service.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class FromUtcDateTimeInvocationCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
{
	private const string Title = "Использовать INorradorUtcTimeService";
		
	/// <summary>
	/// Obsolete with error set to true makes direct construction a compile error; MEF builds the
	/// provider through this ImportingConstructor.
	/// </summary>
	[ImportingConstructor]
	[Obsolete(@"This exported object must be obtained through the MEF export provider.", true)]
	public FromUtcDateTimeInvocationCodeFix()
	{
	}

	/// <summary>
	/// Must equal FromUtcDateTimeInvocationAnalyzerOptions.DiagnosticId, or this fix is never
	/// offered for that rule.
	/// </summary>
	public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR08002");

	protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
		=> new FromUtcDateTimeInvocationCodeAction(document, node, Title);
}
