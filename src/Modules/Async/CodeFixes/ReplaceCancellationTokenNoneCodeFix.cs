/*
 * Offers the NORRADOR04002 fix. For a reported method declaration it returns
 * ReplaceCancellationTokenNoneCodeAction with the document, the whole method and a fixed title, so
 * the action works on the method and not on a single CancellationToken.None expression.
 */
using System;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Async.CodeActions;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.Async.CodeFixes
{
    /// <summary>
    /// Fix for NORRADOR04002, which replaces CancellationToken.None uses in the reported method with
    /// a passed token.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceCancellationTokenNoneCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        private const string Title = "Передавать токен отмены операции вместо использования CancellationToken.None";

        /// <summary>
        /// The Obsolete error flag blocks direct construction in source, so MEF composition calls
        /// this constructor instead.
        /// </summary>
        [ImportingConstructor]
        [Obsolete(
            "This exported object must be obtained through the MEF export provider.",
            true)]
        public ReplaceCancellationTokenNoneCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR04002");

        /// <summary>
        /// The diagnostic is ignored, because the method node is enough for the action.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic) =>
            new ReplaceCancellationTokenNoneCodeAction(document, node, Title);
    }
}
