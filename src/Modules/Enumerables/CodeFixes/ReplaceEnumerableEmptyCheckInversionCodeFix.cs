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
    /// Рефакторинг - сменить InvocationExpressions внутри PrefixUnaryExpression без учёта порядка условий.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableEmptyCheckInversionCodeFix : NorradorAbstractCodeFixProvider<PrefixUnaryExpressionSyntax>
    {
        /// <summary>
        /// Shown to the user when a negated IsNullOrEmpty or IsNotNullOrEmpty call is swapped for
        /// its opposite.
        /// </summary>
        private const string Title = "Инвертировать вызов";

        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableEmptyCheckInversionCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR16002; the node given is the prefix unary expression, so the negation is
        /// removed with the call.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16002");

        protected override CodeAction CreateCodeAction(Document document, PrefixUnaryExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableEmptyCheckInversionCodeAction(document, node, Title);
    }
}
