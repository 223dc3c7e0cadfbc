/*
 * Renames a method to end in "Async", carrying the rename to every reference in the solution and
 * to overloads of the same name. The work happens in the solution-level override through Roslyn's
 * Renamer. If the document has no semantic model, the solution comes back unchanged.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Rename;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Modules.Async.CodeActions
{
    public class AddAsyncMethodsSuffixCodeAction : CodeAction
    {
        /// <summary>
        /// Appended to the declared identifier as written, so "Load" becomes "LoadAsync".
        /// </summary>
        private const string AsyncSuffix = "Async";

        private readonly Document _document;

        private readonly MethodDeclarationSyntax _method;

        public AddAsyncMethodsSuffixCodeAction([NotNull] Document document, MethodDeclarationSyntax method,
            string title)
        {
            _document = document;
            _method = method;
            Title = title;
        }

        public override string Title { get; }

        /// <summary>
        /// Tying the equivalence key to the title makes actions with the same title count as one
        /// kind of fix.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Solution?> GetChangedSolutionAsync(CancellationToken cancellationToken)
        {
            var solution = _document.Project.Solution;
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            if (semanticModel is null)
            {
                return solution;
            }

            var symbol = semanticModel.GetDeclaredSymbol(_method, cancellationToken);
            // Renames only symbols that resolve inside the Norrador namespace; anything else, or an
            // unresolved symbol, leaves the solution unchanged.
            if (symbol?.InNorradorNamespace() != true)
            {
                return solution;
            }

            // The new name comes from the syntax identifier, not from the symbol's name.
            var newName = _method.Identifier.Text + AsyncSuffix;
            // With RenameOverloads set, other methods sharing the old name are renamed too, and
            // Renamer updates their call sites across the whole solution.
            return await Renamer.RenameSymbolAsync(solution, symbol, new SymbolRenameOptions
                {
                    RenameOverloads = true,
                },
                newName, cancellationToken).ConfigureAwait(false);
        }
    }
}
