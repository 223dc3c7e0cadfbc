/*
 * Exports the code fix whose action, EnumerableReturnNullCodeAction, receives a flagged return
 * statement. Its title offers returning an empty collection instead.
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
    /// Рефакторинг для метода NodeVisiting - replaceEnumerableReturnNull
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ReplaceEnumerableReturnNullCodeFix : NorradorAbstractCodeFixProvider<ReturnStatementSyntax>
    {
        /// <summary>
        /// The single title given to each action this provider builds.
        /// </summary>
        private const string Title = "Возвращать пустую коллекцию";

        /// <summary>
        /// Used by MEF composition only; the error-level Obsolete attribute turns any direct call
        /// into a compile error.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ReplaceEnumerableReturnNullCodeFix()
        {
        }

        /// <summary>
        /// Only NORRADOR04003; the node handed over is the return statement itself.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray<string>.Empty
            .Add("NORRADOR04003");

        /// <summary>
        /// The ReturnStatementSyntax generic argument fixes the node type here, and each call
        /// builds a new action.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, ReturnStatementSyntax node,
            Diagnostic diagnostic) => new EnumerableReturnNullCodeAction(document, node, Title);
    }
}
