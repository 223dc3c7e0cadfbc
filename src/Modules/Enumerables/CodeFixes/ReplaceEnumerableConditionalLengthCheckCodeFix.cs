/*
 * Exports, through MEF, the code fix that turns a conditional-access length comparison into an
 * emptiness-check call. For each diagnostic it fixes, CreateCodeAction wraps the document and the
 * flagged binary expression in an EnumerableConditionalLengthCheckCodeAction, which performs the
 * edit when invoked.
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
    /// Рефакторинг для метода NodeVisiting - replaceConditionalEnumerableLengthCheck
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableConditionalLengthCheckCodeFix : NorradorAbstractCodeFixProvider<BinaryExpressionSyntax>
    {
        /// <summary>
        /// Shown to the user, and through the action's EquivalenceKey also used to group fix-all.
        /// </summary>
        private const string Title = "Заменить на метод расширения";
        
        /// <summary>
        /// MEF builds the provider through this constructor; the Obsolete attribute with true makes
        /// any direct call from code a compile error.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableConditionalLengthCheckCodeFix()
        {
        }

        /// <summary>
        /// Fixes only NORRADOR16003, the length check reached through a conditional access.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16003");

        protected override CodeAction CreateCodeAction(Document document, BinaryExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableConditionalLengthCheckCodeAction(document, node, Title);
    }
}
