/*
 * Exported through MEF, this provider reacts only to NORRADOR16007 and wraps each diagnosed
 * invocation in an IsNullOrWhiteSpaceInversionCodeAction, which leaves the document alone unless
 * the invocation sits under a prefix operator.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.StringExtensions.CodeActions;
using Norrador.Core.Analyzers.Modules.StringExtensions.Parsers;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.CodeFixes
{
    /// <summary>
    /// Fix for NORRADOR16007: removes the leading operator by inverting the method name.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class ReplaceIsNullOrWhiteSpaceInversionCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        /// <summary>
        /// Only MEF may build this provider: the importing constructor is marked obsolete as an
        /// error, so writing new for this type fails to compile.
        /// </summary>
        [ImportingConstructor, Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceIsNullOrWhiteSpaceInversionCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR16007");

        /// <summary>
        /// This string is also the action's EquivalenceKey, which fix-all uses to group actions
        /// that count as the same.
        /// </summary>
        private const string Title = "Инвертировать вызов";

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
        {
            return new IsNullOrWhiteSpaceInversionCodeAction(document, node, Title);
        }
    }
}
