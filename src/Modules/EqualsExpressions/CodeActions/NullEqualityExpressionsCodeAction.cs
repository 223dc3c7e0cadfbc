/*
 * Rewrites a reported comparison into an is-pattern expression: the left operand is kept and the
 * right operand becomes a constant pattern. The document and node are captured at construction and
 * used only when the action is applied.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.EqualsExpressions.CodeActions
{
    public class NullEqualityExpressionsCodeAction : CodeAction
    {
        private readonly Document _document;
        private readonly BinaryExpressionSyntax _binary;

        public NullEqualityExpressionsCodeAction(Document document, BinaryExpressionSyntax binary, string title)
        {
            _document = document;
            _binary = binary;
            Title = title;
        }

        public override string Title { get; }
        /// <summary>
        /// Using the title as the equivalence key puts every instance of this rewrite into one
        /// group for fix-all.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // For `x != null` the constant pattern `null` is wrapped in a `not` pattern, giving `x
            // is not null`; `state == State.Active` becomes `state is State.Active`.
            PatternSyntax patternExpression = SyntaxFactory.ConstantPattern(_binary.Right);
            if (_binary.IsKind(SyntaxKind.NotEqualsExpression))
            {
                patternExpression = SyntaxFactory.UnaryPattern(patternExpression);
            }

            return await _document
                .ReplaceNode(_binary, SyntaxFactory.IsPatternExpression(_binary.Left, patternExpression),
                    cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
