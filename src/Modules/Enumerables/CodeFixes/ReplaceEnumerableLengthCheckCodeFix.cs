/*
 * Exports a code fix that hands the document and the flagged binary expression to
 * EnumerableLengthCheckCodeAction. The action's title names Any() as the replacement.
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
    /// Рефакторинг для метода NodeVisiting - replaceEnumerableLengthCheck
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableLengthCheckCodeFix : NorradorAbstractCodeFixProvider<BinaryExpressionSyntax>
    {
        /// <summary>
        /// Shared by every action this provider creates.
        /// </summary>
        private const string Title = "Заменить на вызов метода Any()";

        /// <summary>
        /// Parameterless and reserved for MEF composition; marking it Obsolete as an error stops
        /// hand-written instantiation.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableLengthCheckCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR17001 is handled here, not the NORRADOR16xxx length diagnostics.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR17001");

        /// <summary>
        /// Each call builds a new action from the document, the flagged node and the shared title.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, BinaryExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableLengthCheckCodeAction(document, node, Title);
    }
}
