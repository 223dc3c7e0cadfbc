/*
 * Flips a negated emptiness check by renaming the call instead of keeping the negation, so
 * `!list.IsNullOrEmpty()` becomes `list.IsNotNullOrEmpty()` and the reverse.
 * GetChangedDocumentAsync acts only when the prefix expression's operand is itself an invocation
 * of one of the two methods; otherwise the document comes back unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    /// <summary>
    /// Действие для инверсии работы метода проверки (IsNullOrEmpty/IsNotNullOrEmpty) при невозможности автоматического
    /// анализа порядка выполнения условий OR/AND.
    /// </summary>
    public class EnumerableEmptyCheckInversionCodeAction : CodeAction
    {
        private const string IsNotNullOrEmptyName = "IsNotNullOrEmpty";
        private const string IsNullOrEmptyName = "IsNullOrEmpty";
        
        private readonly Document _document;
        private readonly PrefixUnaryExpressionSyntax _unaryExpression;

        public EnumerableEmptyCheckInversionCodeAction(Document document, PrefixUnaryExpressionSyntax unaryExpression,
            string title)
        {
            _document = document;
            _unaryExpression = unaryExpression;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var expression = _unaryExpression.Operand;
            // A parenthesized operand such as `!(list.IsNullOrEmpty())` is not an invocation, so
            // it is left alone.
            if (!(expression is InvocationExpressionSyntax invocation))
                return _document;
            
            var calledMethod = invocation.GetCalledMethod();
            // Any other method name maps to the empty string, which the next check treats as
            // nothing to do.
            var changedMethodName = calledMethod switch
            {
                IsNullOrEmptyName => IsNotNullOrEmptyName,
                IsNotNullOrEmptyName => IsNullOrEmptyName,
                _ => string.Empty,
            };
            if (string.IsNullOrEmpty(changedMethodName))
                return _document;
            
            var changedInvocation = invocation.WithMethodName(changedMethodName);
            // The whole prefix expression, operator included, is replaced by the renamed call; the
            // operator kind is not checked.
            return await _document.ReplaceNode(_unaryExpression, changedInvocation, cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
