/*
 * Exports the code fix that collapses a two-part null and emptiness check into one extension call.
 * CreateCodeAction hands the document and the flagged binary expression to
 * EnumerableEmptyCheckCodeAction, which locates the checked expression and does the rewrite.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Enumerables.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeFixes
{
    /// <summary>
    /// Рефакторинг для метода NodeVisiting - replaceEnumerableEmptyCheck
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableEmptyCheckCodeFix : NorradorAbstractCodeFixProvider<BinaryExpressionSyntax>
    {
        /// <summary>
        /// Passed to the action, where it serves as both title and equivalence key.
        /// </summary>
        private const string Title = "Заменить методом расширения";

        /// <summary>
        /// Reserved for MEF composition; the error-level Obsolete attribute rejects hand-written
        /// instantiation.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableEmptyCheckCodeFix()
        {
        }

        /// <summary>
        /// Fixes only NORRADOR16001; an inverted call is NORRADOR16002 and handled by another fix.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16001");

        /// <summary>
        /// No editing happens here; the rewrite runs later, when the action's changed document is
        /// requested.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, BinaryExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableEmptyCheckCodeAction(document, node, Title);
    }
}
