/*
 * Rewrites a flagged comparison over a conditional access, such as `items?.Count > 0`, into an
 * IsNullOrEmpty or IsNotNullOrEmpty call. GetChangedDocumentAsync picks the name from the operator
 * and from any enclosing `!( ... )`. CreateChangedExpression then rebuilds the receiver text with
 * that call, and a result that still contains `?` is wrapped as `is true`. The comparison, or the
 * prefix expression around it, is replaced, and AddUsingsIfNotExist gets the extensions namespace.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    public class EnumerableConditionalLengthCheckCodeAction : CodeAction
    {
        private const string IsNotNullOrEmptyName = "IsNotNullOrEmpty";
        private const string IsNullOrEmptyName = "IsNullOrEmpty";
        
        private readonly Document _document;
        private readonly BinaryExpressionSyntax _binaryExpression;

        public EnumerableConditionalLengthCheckCodeAction(Document document, BinaryExpressionSyntax binaryExpression,
            string title)
        {
            _document = document;
            _binaryExpression = binaryExpression;
            Title = title;
        }

        public override string Title { get; }
        /// <summary>
        /// A shared title makes fix-all treat these actions as equivalent.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var isParentNegativeParenthesized = IsParentNegativeParenthesized(out var parentUnary);
            // Only a greater-than comparison reads as a non-empty test, and any other kind is
            // taken as an empty test. An enclosing prefix operator flips the choice, so
            // `!(items?.Count > 0)` becomes IsNullOrEmpty.
            var extensionName = _binaryExpression.IsKind(SyntaxKind.GreaterThanExpression)
                ? isParentNegativeParenthesized
                    ? IsNullOrEmptyName
                    : IsNotNullOrEmptyName
                : isParentNegativeParenthesized
                    ? IsNotNullOrEmptyName
                    : IsNullOrEmptyName;
            var expression = _binaryExpression.Left;
            if (!(expression is ConditionalAccessExpressionSyntax conditionalAccess))
                return _document;
            
            var changedExpression = CreateChangedExpression(conditionalAccess, extensionName, out var stillConditional);
            if (changedExpression is null)
                return _document;
            if (stillConditional)
                changedExpression = SyntaxFactory.IsPatternExpression(changedExpression, 
                    SyntaxFactory.ConstantPattern(SyntaxFactory.LiteralExpression(SyntaxKind.TrueLiteralExpression)));
            // When a prefix expression encloses the comparison, that whole expression is replaced
            // and its operator drops out, because the chosen name already carries the inversion.
            var changingNode = !isParentNegativeParenthesized ? (SyntaxNode)_binaryExpression : parentUnary;
            var changedDocument = await _document.ReplaceNode(changingNode, changedExpression, cancellationToken)
                .ConfigureAwait(false);
            return await changedDocument.AddUsingsIfNotExist(cancellationToken, "Norrador.Core.Extensions.EnumerableExtensions")
                .ConfigureAwait(false);
        }

        private static ExpressionSyntax CreateChangedExpression(ExpressionSyntax expression,
            string extensionName, out bool stillConditional)
        {
            var text = expression.ToString();
            // The cut falls one character before the last dot, which drops `?.` or `.` along with
            // the member name. In `items?.Count` the last dot is at 6, so index 5 keeps `items`
            // and gives `items.IsNotNullOrEmpty()`.
            var index = text.LastIndexOf('.') > text.LastIndexOf("?.", System.StringComparison.Ordinal)
                ? text.LastIndexOf('.') - 1
                : text.LastIndexOf("?.", System.StringComparison.Ordinal) - 1;
            var newText = text.Substring(0, index) + "." + extensionName + "()";
            // Any `?` left in the text marks the result as still null-propagating, as with
            // `a?.B.IsNotNullOrEmpty()` built from `a?.B?.Count`.
            stillConditional = newText.Contains("?");
            return index < 0 ? null : SyntaxFactory.ParseExpression(newText);
        }

        /// <summary>
        /// Recognizes only a prefix unary directly above parentheses that sit directly above the
        /// comparison; the operator kind is not checked.
        /// </summary>
        private bool IsParentNegativeParenthesized(out PrefixUnaryExpressionSyntax prefixUnaryExpressionSyntax)
        {
            if (_binaryExpression.Parent is ParenthesizedExpressionSyntax parenthesized &&
                parenthesized.Parent is PrefixUnaryExpressionSyntax prefixUnaryExpression)
            {
                prefixUnaryExpressionSyntax = prefixUnaryExpression;
                return true;
            }

            prefixUnaryExpressionSyntax = null;
            return false;
        }
    }
}
