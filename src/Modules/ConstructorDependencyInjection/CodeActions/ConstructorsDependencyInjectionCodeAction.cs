/*
 * Code action behind the NORRADOR05002 fix: it swaps parameter types for a base type across the
 * compilation unit. It re-runs its own parser on the parameter and then uses that parser's
 * ReplaceOptions. It retypes the listed nodes, imports the base type's namespace and replaces the
 * unit in the document.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.CodeActions
{
    public class ConstructorsDependencyInjectionCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly ParameterSyntax _parameter;
        private readonly ConstructorsDependencyInjectionParser _parser = new();

        public ConstructorsDependencyInjectionCodeAction(Document document, ParameterSyntax parameter, string title)
        {
            _document = document;
            _parameter = parameter;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            // ReplaceOptions is read only after IsDesiredNode has run on this same parser for this
            // parameter. If the model is unavailable or the parameter no longer qualifies, the
            // document is returned unchanged.
            if (semanticModel is null || !_parser.IsDesiredNode(_parameter, semanticModel, cancellationToken))
                return _document;

            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var options = _parser.ReplaceOptions;
            // ReplaceNodes rewrites all listed nodes in one pass over the original tree. For
            // example, a base type named IStore with GenericString <int> gives each node the type
            // text IStore<int>.
            var newUnit = unit.ReplaceNodes(
                options.ReplacingNodes,
                (node, _) => node.ChangeDeclarationType(options.BaseType!.Name + options.GenericString));
            // The new type is written by its short name, so its namespace is imported here.
            newUnit = newUnit.AddUsingDirectives(options.BaseType!.ContainingNamespace!.ToString());

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }
    }
}
