/*
 * Rewrites a call whose first argument is a separator and whose second is the values into an
 * extension call on the values. For example, Join(", ", names) becomes names.JoinStrings(", "). A
 * using for the EnumerableExtensions namespace is then added so that JoinStrings resolves. Only
 * the first two arguments are carried over.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Utils;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    [UsedImplicitly]
    public class StringJoinCodeAction : CodeAction
    {
        private const string ExtensionMethodName = "JoinStrings";

        private readonly Document                      _document;
        private readonly InvocationExpressionSyntax    _invocation;

        public StringJoinCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document       = document;
            _invocation     = invocation;
            Title           = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Skip(1).FirstOrDefault() yields the second argument, or null when there are fewer
            // than two.
            var valuesExpression     = _invocation.ArgumentList.Arguments.Skip(1).FirstOrDefault()?.Expression;
            var separatorExpression  = _invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression;

            // With either argument missing there is nothing to rewrite, so the document is
            // returned unchanged.
            if (valuesExpression is null || separatorExpression is null)
                return _document;

            // The values expression becomes the receiver and the separator the only argument.
            // Arguments are read by position, so named arguments written in swapped order are
            // taken as they stand in the list.
            var invocation  = SyntaxFactoryHelper.CreateSimpleInvocation(valuesExpression, ExtensionMethodName)
                                                 .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SingletonSeparatedList(
                                                                                                  SyntaxFactory.Argument(separatorExpression))));

            var document = await _document.ReplaceNode(_invocation, invocation, cancellationToken).ConfigureAwait(false);

            // The using is added after the replacement, so it also applies to the new JoinStrings
            // call.
            return await document.AddUsingsIfNotExist(cancellationToken, "Norrador.Core.Extensions.EnumerableExtensions").ConfigureAwait(false);
        }
    }
}
