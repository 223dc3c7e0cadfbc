/*
 * Offers a code fix for diagnostic NORRADOR11001 on a return statement. CreateCodeAction passes
 * the statement, its document and a title asking to await the task to
 * ReturnDisposableTaskCodeAction, and it ignores the diagnostic argument.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Tasks.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Tasks.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class ReturnDisposableTaskCodeFix : NorradorAbstractCodeFixProvider<ReturnStatementSyntax>
    {
        private const string Title = "Ожидать выполнения задачи";

        /// <summary>
        /// MEF creates the shared instance here, and the Obsolete error flag makes any direct
        /// construction fail to compile.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReturnDisposableTaskCodeFix()
        {
        }

        /// <summary>
        /// Roslyn offers this fix only for diagnostics whose id is listed here.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR11001");

        protected override CodeAction CreateCodeAction(Document document, ReturnStatementSyntax node,
            Diagnostic diagnostic) => new ReturnDisposableTaskCodeAction(document, node, Title);
    }
}
