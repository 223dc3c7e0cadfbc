/*
 * Offers one code action for each NORRADOR17002 diagnostic, rewriting the reported invocation that
 * the generic base hands over as InvocationExpressionSyntax; the Title constant labels the action
 * and, through the action, serves as its equivalence key.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.CodeFixes;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Linq.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Linq.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class LinqExpressionsPredicateCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        private const string Title = "Извлечь предикат";

        /// <summary>
        /// The parameterless constructor exists for MEF composition; the error-level Obsolete
        /// attribute blocks direct construction in code.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the " + "MEF export provider.", true)]
        public LinqExpressionsPredicateCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR17002");

        protected override Microsoft.CodeAnalysis.CodeActions.CodeAction CreateCodeAction(
            Microsoft.CodeAnalysis.Document document,
            InvocationExpressionSyntax node,
            Microsoft.CodeAnalysis.Diagnostic diagnostic)
        {
            return new LinqExpressionPredicateCodeAction(document, node, Title);
        }
    }
}
