/*
 * Rewrites a flagged predicate builder call into a chain of ready-made extension methods.
 * GetChangedDocumentAsync re-parses the stored invocation with PredicateBuilderParser and expands
 * the grouped source operations into destination method strings. It joins those strings onto the
 * builder identifier and swaps the parsed result into the compilation unit. When the parser yields
 * nothing, or the joined text does not parse as an invocation, the document comes back unchanged.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using CodeAction = Microsoft.CodeAnalysis.CodeActions.CodeAction;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.CodeActions
{
    public class
        ReplacePredicateBuilderInvocationCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly InvocationExpressionSyntax _invocation;

        public override string Title { get; }

        /// <summary>
        /// The key is the title, so every action built with the same title counts as the same kind
        /// of fix when fixes are applied in bulk.
        /// </summary>
        public override string EquivalenceKey => Title;

        public ReplacePredicateBuilderInvocationCodeAction(Document document,
            InvocationExpressionSyntax invocation,
            string title)
        {
            _document = document;
            _invocation = invocation;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken);

            var parser = new PredicateBuilderParser();
            var operations = parser.GetOperations(_invocation, semanticModel,
                cancellationToken);

            var changedInvocation = GetChangedInvocation(operations);
            if (changedInvocation == null)
            {
                return _document;
            }

            var newUnit = unit.ReplaceNode(_invocation, changedInvocation);
            // The using directive is added so the emitted extension method calls resolve in the
            // rewritten file.
            newUnit = newUnit.AddUsingDirectives("Norrador.Core.PredicateBuilder.Extensions");
            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        private static InvocationExpressionSyntax? GetChangedInvocation(SourcePredicateOperations? operations)
        {
            if (operations == null)
            {
                return null;
            }

            // Each key/value pair expands through DestinationOperationsFactory into destination
            // operations. A stable sort by Priority sets the call order, and ties keep source
            // order. Each operation then builds its text for its key, identical strings are
            // dropped, and the builder name is put in front.
            var operationsStrings = operations.Operations
                .SelectMany(x => DestinationOperationsFactory.Create(x.Value).Select(o => (o, x.Key)))
                .OrderBy(x => x.o.Priority)
                .Select(x => x.o.Build(x.Key))
                .Distinct()
                .Prepend(operations.BuilderIdentifier.Identifier.ValueText);

            // Joining with dots chains the calls onto the builder. For example, identifier b with
            // parts X() and Y() gives b.X().Y().
            var value = string.Join(".", operationsStrings) ?? string.Empty;

            return SyntaxFactory.ParseExpression(value) as InvocationExpressionSyntax;
        }
    }
}
