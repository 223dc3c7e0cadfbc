/*
 * Registers a C# code fix for diagnostic NORRADOR12001. The base provider hands each reported
 * attribute node to CreateCodeAction, which wraps it in AddXunitAttributeArgumentCodeAction with
 * this fix's title.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Xunit.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Xunit.CodeFixes
{
	/// <summary>
	/// Fixes NORRADOR12001 by adding an empty DisplayName argument. The empty value is then reported
	/// under NORRADOR12003 by the empty-value parser.
	/// </summary>
	[ExportCodeFixProvider(LanguageNames.CSharp)]
	[Shared]
	public class AddDisplayNameAttributeArgumentCodeFix : NorradorAbstractCodeFixProvider<AttributeSyntax>
	{
		private const string Title = "Добавить параметр DisplayName";

		/// <summary>
		/// MEF builds the provider through this constructor. The Obsolete attribute with error set
		/// to true stops code from calling it directly.
		/// </summary>
		[ImportingConstructor]
		[Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
		public AddDisplayNameAttributeArgumentCodeFix()
		{
		}

		public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR12001");

		/// <summary>
		/// The title becomes the action's equivalence key, so all actions from this fix share one
		/// key.
		/// </summary>
		protected override CodeAction CreateCodeAction(Document document, AttributeSyntax node, Diagnostic diagnostic) => new AddXunitAttributeArgumentCodeAction(document, node, Title);
	}
}
