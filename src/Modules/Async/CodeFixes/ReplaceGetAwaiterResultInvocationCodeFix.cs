/*
 * A MEF-exported code fix provider for diagnostic NORRADOR03005. It builds a
 * ReplaceGetAwaiterResultInvocationCodeAction for the flagged invocation expression, passing along
 * the document and a fixed title.
 */
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Modules.Async.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Async.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceGetAwaiterResultInvocationCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        private const string Title = "Заменить на асинхронный вызов";

        /// <summary>
        /// The error-level Obsolete attribute makes direct construction fail to compile, while MEF
        /// still creates the instance through the ImportingConstructor.
        /// </summary>
        [Obsolete("This exported object must be obtained through the MEF export provider.",
            error: true)]
        [ImportingConstructor]
        public ReplaceGetAwaiterResultInvocationCodeFix()
        {
        }

        /// <summary>
        /// This provider handles only this one diagnostic id.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds
            => ImmutableArray.Create("NORRADOR03005");

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node,
            Diagnostic diagnostic) => new ReplaceGetAwaiterResultInvocationCodeAction(document, node, Title);
    }
}
