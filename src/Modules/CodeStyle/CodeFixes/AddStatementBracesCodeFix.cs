/*
 * MEF-exported fix provider that offers AddStatementBracesCodeAction for NORRADOR03003
 * diagnostics. CreateCodeAction receives the document, node and diagnostic and returns the action.
 * ExpectedSyntaxKinds reuses the analyzer's kind list, so the fix expects the same if, loop and
 * else nodes that the analyzer reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.CodeStyle.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeStyle.CodeActions;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.CodeFixes
{
    /// <summary>
    /// Fix for NORRADOR03003 that wraps an unbraced statement body in a block.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class AddStatementBracesCodeFix : NorradorAbstractCodeFixProvider<CSharpSyntaxNode>
    {
        private const string Title = "Заключить тело выражения в операторные скобки";

        /// <summary>
        /// The error-level Obsolete attribute stops code from calling this constructor directly,
        /// while MEF still uses it through ImportingConstructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public AddStatementBracesCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create(
            nameof(DiagnosticIds.NORRADOR03003));

        protected override CodeAction CreateCodeAction(Document document, CSharpSyntaxNode node, Diagnostic diagnostic)
            => new AddStatementBracesCodeAction(document, node, Title);

        /// <summary>
        /// A new options instance is built on each access just to read its kind list, so the fix
        /// and the analyzer stay in step without a second copy.
        /// </summary>
        protected override IEnumerable<SyntaxKind> ExpectedSyntaxKinds
            => new StatementsBlockBracesExistAnalyzerOptions().SyntaxKinds;
    }
}
