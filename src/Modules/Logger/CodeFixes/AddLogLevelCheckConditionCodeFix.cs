/*
 * Registers, through MEF, the fix for diagnostic NORRADOR10002 and hands each flagged expression
 * statement to the action that wraps it in a log level check.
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
    public class AddLogLevelCheckConditionCodeFix : NorradorAbstractCodeFixProvider<ExpressionStatementSyntax>
    {
        private const string Title = "Добавить проверку уровня логгирования";

        /// <summary>
        /// With error set to true, the Obsolete attribute makes a direct new a compile error, while
        /// MEF can still call the constructor through reflection.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public AddLogLevelCheckConditionCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR10002");

        protected override CodeAction CreateCodeAction(Document document, ExpressionStatementSyntax node, Diagnostic diagnostic)
        {
            return new AddLogLevelCheckConditionCodeAction(document, node, Title);
        }
    }
}
