/*
 * Offers a code fix for diagnostic NORRADOR16006. The generic base provider supplies the flagged
 * invocation expression, and CreateCodeAction wraps it, its document and a title into a
 * ReplaceTaskWhenAllInvocationCodeAction. The title asks to replace the call with the WhenAllAsync
 * extension method.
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
    public class ReplaceTaskWhenAllInvocationCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        private const string Title = "Заменить на вызов метода расширения WhenAllAsync";

        /// <summary>
        /// MEF builds the shared instance through this constructor. The Obsolete attribute, with
        /// its error flag set to true, turns any direct call into a compile error.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceTaskWhenAllInvocationCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create("NORRADOR16006");

        /// <summary>
        /// The diagnostic argument is not used, so the node alone decides the action.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node,
            Diagnostic diagnostic) => new ReplaceTaskWhenAllInvocationCodeAction(document, node, Title);
    }
}
