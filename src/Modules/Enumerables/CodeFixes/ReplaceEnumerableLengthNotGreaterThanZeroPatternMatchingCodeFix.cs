/*
 * Exports the code fix that passes a flagged is-pattern expression to
 * EnumerableLengthNotGreaterThanZeroPatternMatchingCodeAction. Its title offers an
 * empty-collection pattern as the replacement.
 */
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
    /// Рефакторинг для метода NodeVisiting - length_not_greaterthanzero_pattern.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableLengthNotGreaterThanZeroPatternMatchingCodeFix :
        NorradorAbstractCodeFixProvider<IsPatternExpressionSyntax>
    {
        /// <summary>
        /// Used as the display title of every action this provider creates.
        /// </summary>
        private const string Title = "Заменить на паттерн пустой колекции";
        
        /// <summary>
        /// Only MEF should create this provider; the Obsolete attribute set to error blocks any
        /// direct construction in code.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableLengthNotGreaterThanZeroPatternMatchingCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR16008, the negated form of the NORRADOR16004 pattern.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16008");

        /// <summary>
        /// Typed through the IsPatternExpressionSyntax generic argument, this method just builds a
        /// new action from the document, node and title.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, IsPatternExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableLengthNotGreaterThanZeroPatternMatchingCodeAction(document, node,
            Title);
    }
}
