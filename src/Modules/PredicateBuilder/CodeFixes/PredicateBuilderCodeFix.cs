/*
 * Exports a shared MEF code fix for NORRADOR02001. For the flagged node, which arrives typed as
 * InvocationExpressionSyntax through the generic base, it offers
 * ReplacePredicateBuilderInvocationCodeAction under a fixed title.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.CodeActions;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class PredicateBuilderCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        private const string Title = "Использовать встроенные методы для упрощения построителя предикатов";

        /// <summary>
        /// The constructor exists for MEF's ImportingConstructor. The error-level Obsolete
        /// attribute makes any direct construction in code fail to compile.
        /// </summary>
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        [ImportingConstructor]
        public PredicateBuilderCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create("NORRADOR02001");

        protected override Microsoft.CodeAnalysis.CodeActions.CodeAction CreateCodeAction(Microsoft.CodeAnalysis.Document document,
            InvocationExpressionSyntax node,
            Microsoft.CodeAnalysis.Diagnostic diagnostic) =>
            new ReplacePredicateBuilderInvocationCodeAction(document, node, Title);
    }
}
