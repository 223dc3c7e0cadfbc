using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Enumerables.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeFixes
{
    /// <summary>
    /// Рефакторинг - заменить string.joins который вызывается из IEnumerable на вызов метода JoinToString
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceStringJoinCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
    {
        /// <summary>
        /// Shown on string.Join calls over an IEnumerable.
        /// </summary>
        private const string Title = "Заменить вызовом метода расширения";

        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceStringJoinCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR16009; the invocation node is passed on to the action unchanged.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16009");

        protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node,
            Diagnostic diagnostic) => new StringJoinCodeAction(document, node, Title);
    }
}
