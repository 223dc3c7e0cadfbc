/*
 * Rewrites Task.WhenAll(tasks) into tasks.WhenAllAsync() and then makes sure the document imports
 * Norrador.Core.Extensions.EnumerableExtensions. The first argument of the original call becomes
 * the receiver, and the new call has no arguments.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Tasks.CodeActions
{
    public class ReplaceTaskWhenAllInvocationCodeAction : CodeAction
    {
        private const string WhenAllAsyncExtensionMethodName = "WhenAllAsync";

        public ReplaceTaskWhenAllInvocationCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document = document;
            Title = title;
            _invocation = invocation;
        }

        public override string EquivalenceKey => Title;

        public override string Title { get; }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var tasksExpression = _invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression;

            // A call with no arguments has no receiver to move, so the document is returned
            // unchanged.
            if (tasksExpression == null)
            {
                return _document;
            }

            var whenAllInvocation = tasksExpression.AddInvocation(WhenAllAsyncExtensionMethodName, Enumerable.Empty<ArgumentSyntax>());

            // The replacement runs first, on the original document where _invocation still exists;
            // the using directive is then added to the resulting document.
            var document = await _document.ReplaceNode(_invocation, whenAllInvocation, cancellationToken).ConfigureAwait(false);

            // AddUsingsIfNotExist takes a list of namespaces; here the list holds just one.
            return await document.AddUsingsIfNotExist(cancellationToken, new[]
            {
                "Norrador.Core.Extensions.EnumerableExtensions"
            }).ConfigureAwait(false);
        }

        private readonly InvocationExpressionSyntax _invocation;
        private readonly Document _document;
    }
}
