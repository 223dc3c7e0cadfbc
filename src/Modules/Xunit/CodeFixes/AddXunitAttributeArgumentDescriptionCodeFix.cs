/*
 * Registers a C# code fix for diagnostic NORRADOR12003. For each reported attribute, the base
 * provider calls CreateCodeAction, which passes the document, the attribute node and this fix's
 * title to AddXunitAttributeArgumentDescriptionCodeAction.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Xunit.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Xunit.CodeFixes
{
	[ExportCodeFixProvider(LanguageNames.CSharp)]
	[Shared]
	public class AddXunitAttributeArgumentDescriptionCodeFix : NorradorAbstractCodeFixProvider<AttributeSyntax>
	{
		private const string Title = "Установить значение DisplayName";

		/// <summary>
		/// MEF builds the provider through this constructor. The Obsolete error stops direct
		/// construction in code.
		/// </summary>
		[ImportingConstructor]
		[Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
		public AddXunitAttributeArgumentDescriptionCodeFix()
		{
		}

		public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR12003");

		protected override CodeAction CreateCodeAction(Document document, AttributeSyntax node, Diagnostic diagnostic) => new AddXunitAttributeArgumentDescriptionCodeAction(document, node, Title);
	}
}
