/*
 * Offers a code fix for NORRADOR02002 diagnostics. MEF creates the provider, and for each flagged
 * ParameterSyntax node it passes the document and node to DesignTimeDbContextFactoryCodeAction,
 * which does the rewrite.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Database.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Database.CodeFixes;

/// <summary>
/// CodeFix для замены IDesignTimeDbContextFactory на IDbContextFactory
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class DesignTimeDbContextFactoryCodeFix : NorradorAbstractCodeFixProvider<ParameterSyntax>
{
	/// <summary>
	/// Fix for NORRADOR02002; the code action rewrites the flagged constructor parameter to use
	/// IDbContextFactory.
	/// </summary>
	private const string Title = "Использовать сервис IDbContextFactory, вместо IDesignTimeDbContextFactory";
		
	/// <summary>
	/// Obsolete with error set to true makes any direct construction a compile error, so instances
	/// come only from the MEF export provider through this ImportingConstructor.
	/// </summary>
	[ImportingConstructor]
	[Obsolete(@"This exported object must be obtained through the MEF export provider.", true)]
	public DesignTimeDbContextFactoryCodeFix()
	{
	}

	public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR02002");

	protected override CodeAction CreateCodeAction(Document document, ParameterSyntax node, Diagnostic diagnostic)
		=> new DesignTimeDbContextFactoryCodeAction(document, node, Title);
}
