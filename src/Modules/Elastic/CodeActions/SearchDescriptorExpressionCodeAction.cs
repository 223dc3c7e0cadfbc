/*
 * Code action that appends Size and Take calls to the search-descriptor lambda found from the
 * flagged invocation. GetChangedDocumentAsync finds the lambda invocation, chains the two calls
 * onto it with a shared placeholder argument, and swaps the node in the document. If no lambda
 * invocation is found, the document comes back unchanged.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Norrador.Core.Analyzers.Modules.Elastic.CodeActions
{
    /// <summary>
    /// Действие, которое добавляет вызов Take, Size к SearchDescriptor в лямбда-выражении
    /// </summary>
    public class SearchDescriptorExpressionCodeAction : CodeAction
    {
        /// <summary>
        /// Stores the document and invocation for later use; no work is done until the IDE asks for
        /// the changed document.
        /// </summary>
        public SearchDescriptorExpressionCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document = document;
            Title = title;
            _invocation = invocation;
        }

        /// <summary>
        /// Method names that are appended, Size first and then Take.
        /// </summary>
        private const string ElasticSearchTakeMethodName = "Take";

        private const string ElasticSearchSizeMethodName = "Size";

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <summary>
        /// Starting node from which the lambda invocation is located.
        /// </summary>
        private readonly InvocationExpressionSyntax _invocation;

        /// <summary>
        /// Document whose syntax tree contains _invocation and is rewritten by the action.
        /// </summary>
        private readonly Document _document;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Locates the invocation inside the lambda argument.
            var lambdaInvocation = _invocation.GetLambdaInvocation();
            // Without a lambda invocation there is nothing to extend, so the unchanged document is
            // returned and applying the fix changes nothing.
            if (lambdaInvocation == null)
                return _document;

            var arguments = new[] { SyntaxFactoryHelper.CreateArgument("TODO") };

            // AddInvocation is applied twice in order, Size then Take, each to the result of the
            // previous call.
            var newInvocation = lambdaInvocation.AddInvocation(ElasticSearchSizeMethodName, arguments)
                .AddInvocation(ElasticSearchTakeMethodName, arguments);

            // The original lambdaInvocation node is the one replaced, so it must still belong to
            // _document's current tree.
            return await _document.ReplaceNode(lambdaInvocation, newInvocation, cancellationToken).ConfigureAwait(false);
        }
    }
}
