/*
 * Registers a code fix for diagnostic NORRADOR09002 that passes the flagged invocation to
 * SearchAllWithScrollChangeCodeAction under a fixed title.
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
    /// Offers the point-in-time rewrite for diagnostic NORRADOR09002.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class SearchAllWithScrollCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        /// <summary>
        /// The title is also the action's EquivalenceKey, so changing it changes how fix-all groups
        /// these actions.
        /// </summary>
        private const string Title = "Заменить на вызов SearchPointInTimeRequest";

        /// <summary>
        /// The constructor exists for MEF. Because the Obsolete attribute is marked as an error,
        /// calling it directly from code fails to compile.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public SearchAllWithScrollCodeFix()
        {
        }

        /// <summary>
        /// Must match the ID the analyzer reports, or the fix is never offered.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR09002");

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
            => new SearchAllWithScrollChangeCodeAction(document, node, Title);
    }
}
