/*
 * Registers, through MEF, the fix for diagnostic NORRADOR10004, which hands the flagged invocation
 * and a fixed title to the action that replaces it.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Logger.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeFixes
{
    [ExportCodeFixProvider("C#"), Shared]
    public class ReplaceConsoleOutputByHelperCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        private const string Title = "Заменить использованием ITestOutputHelper";

        /// <summary>
        /// The error-level Obsolete attribute stops code from constructing the provider directly,
        /// so it is only created through MEF's importing constructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceConsoleOutputByHelperCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR10004");

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
        {
            // A new action is created for each call, and it holds this document and node.
            return new ReplaceConsoleOutputByHelperCodeAction(document, node, Title);
        }
    }
}
