/*
 * Rewrites a comparison whose left operand is a member access, such as items.Count > 0, into a
 * LINQ Any() call on the accessed object, then makes sure the document imports System.Linq.
 * GetChangedDocumentAsync checks the left operand and builds the replacement through
 * CreateAnyInvocation. It then swaps that in for the whole binary expression and adds the using.
 * CreateAnyInvocation reads the operator kind of the stored binary expression to decide whether to
 * negate the call.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    [UsedImplicitly]
    public class EnumerableLengthCheckCodeAction : CodeAction
    {
        private const string LinqAnyMethodName = "Any";

        private readonly Document                          _document;
        private readonly BinaryExpressionSyntax            _binaryExpression;

        public EnumerableLengthCheckCodeAction(Document document, BinaryExpressionSyntax binaryExpression, string title)
        {
            _document           = document;
            _binaryExpression   = binaryExpression;
            Title               = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override string EquivalenceKey => Title;

        /// <inheritdoc />
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var conditionExpression = _binaryExpression.Left;

            // Only a member access such as items.Count or items.Length can be rewritten. Any other
            // left operand, including a call like items.Count(), leaves the document unchanged.
            if (conditionExpression is not MemberAccessExpressionSyntax memberAccess)
                return _document;

            var document = await _document.ReplaceNode(_binaryExpression, CreateAnyInvocation(memberAccess), cancellationToken)
                                          .ConfigureAwait(false);

            // The new Any() call resolves only with System.Linq in scope, so the using is added
            // after the replacement.
            return await document.AddUsingsIfNotExist(cancellationToken, "System.Linq").ConfigureAwait(false);
        }

        private SyntaxNode CreateAnyInvocation(MemberAccessExpressionSyntax memberAccess)
        {
            var anyInvocation = memberAccess.Expression.AddInvocation(LinqAnyMethodName, Enumerable.Empty<ArgumentSyntax>());

            // Equals and less-than are taken to mean "no elements" and become !Any(): items.Count
            // == 0 gives !items.Any(), while items.Count > 0 or any other kind gives items.Any().
            // The right operand is not read.
            return _binaryExpression.IsKind(SyntaxKind.EqualsExpression) || _binaryExpression.IsKind(SyntaxKind.LessThanExpression)
                       ? SyntaxFactory.PrefixUnaryExpression(SyntaxKind.LogicalNotExpression, anyInvocation)
                       : anyInvocation;
        }
    }
}
