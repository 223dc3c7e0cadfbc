/*
 * Adds a CancellationToken parameter to a method and to every method the reference finder reports
 * as a definition for it. The method's symbol is resolved first, and each reported definition is
 * mapped to its method declaration. These are grouped by document into change models that also ask
 * for a System.Threading using. ChangeSolutionService then applies the models. With no symbol or
 * no references the model list is empty.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.FindSymbols;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Models;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.Async.CodeActions
{
    public class AddCancellationTokenParameterCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly MethodDeclarationSyntax _method;

        public AddCancellationTokenParameterCodeAction(Document document, MethodDeclarationSyntax method, string title)
        {
            _document = document;
            Title = title;
            _method = method;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Solution?> GetChangedSolutionAsync(CancellationToken cancellationToken)
        {
            var solution = _document.Project.Solution;
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // The semantic model may be null here; CollectModelsAsync copes with that through the
            // null-conditional call and returns an empty list.
            var models = await CollectModelsAsync(solution, semanticModel, cancellationToken).ConfigureAwait(false);
            var changeSolutionService = new ChangeSolutionService(solution, models);
            return await changeSolutionService.GetChangedSolutionAsync(cancellationToken).ConfigureAwait(false);
        }

        private async Task<List<DocumentChangeModel>> CollectModelsAsync(Solution solution,
            SemanticModel? semanticModel,
            CancellationToken cancellationToken)
        {
            var symbol = semanticModel?.GetDeclaredSymbol(_method, cancellationToken);
            if (symbol is null)
            {
                return new List<DocumentChangeModel>();
            }

            // FindReferencesAsync yields one entry per definition, and the whole sequence is
            // materialised because it is read twice.
            var referencedSymbols = (await SymbolFinder.FindReferencesAsync(symbol, solution, cancellationToken)
                .ConfigureAwait(false)).ToList();
            if (!referencedSymbols.Any())
            {
                return new List<DocumentChangeModel>();
            }

            var definitions = referencedSymbols.Select(x => x.Definition);
            // Only method definitions are kept, and each is mapped to a declaration, or null, by
            // GetReferenceDeclaration.
            var methodsAndDocs = await definitions
                .OfType<IMethodSymbol>()
                .Select(x => GetReferenceDeclaration(solution, x, cancellationToken)).WhenAllAsync()
                .ConfigureAwait(false);
            // Null results are dropped, and declarations are grouped by document. For example, two
            // methods declared in the same file give one key holding both nodes.
            var methodsByDocument = methodsAndDocs.Where(x => x.HasValue)
                .Select(x => x!.Value)
                .GroupBy(x => x.Item1)
                .ToDictionary(x => x.Key, x => x.Select(n => n.Item2).ToList());
            // The parameter type is written as the bare name CancellationToken, hence the
            // System.Threading using. Nodes is a lazy Select, so GetChangedMethod runs only when
            // the models are enumerated.
            return methodsByDocument
                .Select(x =>
                    new DocumentChangeModel
                    {
                        Document = x.Key,
                        NeededUsing = "System.Threading",
                        Nodes = x.Value.Select(n => new SyntaxNodeChangeModel
                        {
                            OriginalNode = n,
                            ChangedNode = GetChangedMethod(n),
                        }),
                    }).ToList();
        }

        /// <summary>
        /// Only the first declaring reference is used. The result is null for symbols with no
        /// source declaration, for trees outside the solution, and for syntax that is not a method
        /// declaration.
        /// </summary>
        private static async Task<(Document, SyntaxNode)?> GetReferenceDeclaration(
            Solution solution,
            ISymbol methodSymbol,
            CancellationToken cancellationToken)
        {
            var reference = methodSymbol.DeclaringSyntaxReferences.FirstOrDefault();
            if (reference is null)
            {
                return null;
            }

            var document = solution.GetDocument(reference.SyntaxTree);
            var syntax = await reference.GetSyntaxAsync(cancellationToken).ConfigureAwait(false);
            if (document is null || syntax is not MethodDeclarationSyntax)
            {
                return null;
            }

            return (document, syntax);
        }

        /// <summary>
        /// Returns null for anything other than a method declaration. The nodes passed in here have
        /// already been filtered to that type.
        /// </summary>
        private static MethodDeclarationSyntax? GetChangedMethod(SyntaxNode node)
        {
            if (node is not MethodDeclarationSyntax method)
            {
                return null;
            }

            // C# does not allow a required parameter after an optional one. So if any parameter
            // has a default, as in (int a, int b = 1), the new parameter gets "default".
            var defaultValue = method.ParameterList.Parameters.Any(x => x.Default is not null)
                ? "default"
                : string.Empty;
            // The name starts from "token" and is adjusted so it does not clash with the method's
            // existing parameter names.
            var parameterName = UniqueNamingService.GetUniqueMethodParameterName(method, "token");
            return SyntaxFactoryHelper.AddMethodParameter(method, nameof(CancellationToken), parameterName,
                defaultValue);
        }
    }
}
