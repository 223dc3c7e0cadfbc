/*
 * Registers, through MEF, the fix for diagnostic NORRADOR10001, which gives the flagged parameter
 * to the action that changes its logger interface type.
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
    public class ChangeLoggerInterfaceCodeFix : NorradorAbstractCodeFixProvider<ParameterSyntax>
    {
        private const string Title = "Заменить Serilog.ILogger на Microsoft абстракцию ILogger";

        /// <summary>
        /// The error-level Obsolete attribute stops code from constructing the provider directly,
        /// so it is only created through MEF's importing constructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ChangeLoggerInterfaceCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR10001");

        protected override CodeAction CreateCodeAction(Document document, ParameterSyntax node, Diagnostic diagnostic)
        {
            // The action takes a collection of parameters, so the single flagged parameter is
            // wrapped in a one-element array.
            return new ChangeLoggerInterfaceCodeAction(document, new[] { node }, Title);
        }
    }
}
