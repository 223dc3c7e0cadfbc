/*
 * Registers, through MEF, the fix for diagnostic NORRADOR10003 and offers several actions for one
 * flagged invocation, one for each ILogger logging method. Each action replaces the console output
 * with a call to that method.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Composition;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Logger.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeFixes
{
    [ExportCodeFixProvider("C#"), Shared]
    public class ReplaceConsoleOutputByLoggerCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceConsoleOutputByLoggerCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR10003");
        
        protected override IEnumerable<CodeAction> CreateCodeActionsCollection(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
        {
            // The order of this array is the order in which the six actions are produced, and each
            // title names its method, so the titles differ between actions.
            var methods = new[] { "LogDebug", "LogWarning", "LogInformation", "LogTrace", "LogError", "LogCritical" };
            // Select is lazy, so the actions are built when the sequence is enumerated, and built
            // again on each further enumeration.
            return methods
                .Select(method => new ReplaceConsoleOutputByLoggerCodeAction(
                    document,
                    node,
                    method,
                    $"Заменить вывод в консоль методом {method}, Microsoft абстракции ILogger"));
        }
    }
}
