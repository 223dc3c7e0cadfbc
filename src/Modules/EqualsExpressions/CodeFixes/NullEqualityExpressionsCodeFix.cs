/*
 * Offers the `is` rewrite for NORRADOR03004: the generic base hands CreateCodeAction a
 * BinaryExpressionSyntax, and this class only wraps it in a NullEqualityExpressionsCodeAction with
 * a fixed title.
 */
using System;
using System.Composition;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.EqualsExpressions.CodeActions;

namespace Norrador.Core.Analyzers.Modules.EqualsExpressions.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class NullEqualityExpressionsCodeFix : NorradorAbstractCodeFixProvider<BinaryExpressionSyntax>
    {
        private const string Title = "Использовать оператор is";

        /// <summary>
        /// Marking the constructor obsolete as an error stops direct calls, so the instance comes
        /// from the MEF export, and [Shared] makes it one instance.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public NullEqualityExpressionsCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create("NORRADOR03004");


        protected override CodeAction CreateCodeAction(Document document, BinaryExpressionSyntax node,
            Diagnostic diagnostic) => new NullEqualityExpressionsCodeAction(document, node, Title);
    }
}
