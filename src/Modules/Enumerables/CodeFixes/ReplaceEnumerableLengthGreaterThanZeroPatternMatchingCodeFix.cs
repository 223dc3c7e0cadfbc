/*
 * Exports the code fix that hands a flagged is-pattern expression, together with its document and
 * title, to EnumerableLengthGreaterThanZeroPatternMatchingCodeAction. The provider itself only
 * registers the diagnostic and builds the action.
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
    /// Рефакторинг для метода NodeVisiting - length_greaterthanzero_pattern.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableLengthGreaterThanZeroPatternMatchingCodeFix :
        NorradorAbstractCodeFixProvider<IsPatternExpressionSyntax>
    {
        /// <summary>
        /// Every action from this provider carries this same title.
        /// </summary>
        private const string Title = "Заменить на вызов метода расширения";
        
        /// <summary>
        /// Reached only through MEF composition; direct use in code fails to compile because of the
        /// error-level Obsolete attribute.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableLengthGreaterThanZeroPatternMatchingCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR16004; the node passed is the whole is-pattern, which the action replaces.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR16004");

        /// <summary>
        /// The generic argument IsPatternExpressionSyntax fixes the node type this override
        /// receives, so no cast is needed before building the action.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, IsPatternExpressionSyntax node,
            Diagnostic diagnostic) => new EnumerableLengthGreaterThanZeroPatternMatchingCodeAction(document, node,
            Title);
    }
}
