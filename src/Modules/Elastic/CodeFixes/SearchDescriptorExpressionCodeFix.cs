/*
 * Registers a code fix for diagnostic NORRADOR09001 that passes the flagged SearchAsync invocation
 * to SearchDescriptorExpressionCodeAction under a fixed title.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Elastic.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Elastic.CodeFixes
{
    /// <summary>
    /// Offers adding Take and Size to a SearchAsync descriptor for diagnostic NORRADOR09001.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class SearchDescriptorExpressionCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        /// <summary>
        /// The title is passed to the code action and shown to the user as the fix's name.
        /// </summary>
        private const string Title = "Добавить вызовы Take и Size";

        /// <summary>
        /// The constructor exists for MEF. Because the Obsolete attribute is marked as an error,
        /// calling it directly from code fails to compile.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public SearchDescriptorExpressionCodeFix()
        {
        }

        /// <summary>
        /// Must match the ID reported for SearchDescriptorExpressionParser matches, or the fix is
        /// never offered.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR09001");

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
            => new SearchDescriptorExpressionCodeAction(document, node, Title);
    }
}
