/*
 * Offers the NORRADOR04001 fix. For a reported method declaration it returns
 * AddCancellationTokenParameterCodeAction with the document, the method and a fixed title, and
 * that action makes the signature change.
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
    /// Fix for NORRADOR04001, which adds a cancellation token parameter to the reported method.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class AddCancellationTokenParameterCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        private const string Title = "Добавить параметр токена отмены операции асинхронному методу";

        /// <summary>
        /// Direct construction is a compile error because of the Obsolete error flag, so MEF
        /// composition creates the shared instance through this constructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete(
            "This exported object must be obtained through the MEF export provider.",
            true)]
        public AddCancellationTokenParameterCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR04001");

        /// <summary>
        /// Only the method node is passed on, because the diagnostic carries nothing this fix uses.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic) =>
            new AddCancellationTokenParameterCodeAction(document, node, Title);
    }
}
