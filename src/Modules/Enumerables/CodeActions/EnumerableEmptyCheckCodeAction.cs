/*
 * Replaces a flagged null-and-emptiness check, found as a binary expression, with a single
 * IsNullOrEmpty or IsNotNullOrEmpty call on the checked expression.
 * EnumerableEmptyCheckParser.FindCheckingIdentifier uses the semantic model to find that
 * expression; if it finds none, the document is returned unchanged. The edit is applied to the
 * whole compilation unit, which also gets the extensions namespace as a using directive.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.Enumerables.CodeActions
{
    public class EnumerableEmptyCheckCodeAction : CodeAction
    {
        private const string IsNotNullOrEmptyName = "IsNotNullOrEmpty";
        private const string IsNullOrEmptyName = "IsNullOrEmpty";
        
        private readonly Document _document;
        private readonly BinaryExpressionSyntax _binaryExpression;

        public EnumerableEmptyCheckCodeAction(Document document, BinaryExpressionSyntax binaryExpression, string title)
        {
            _document = document;
            _binaryExpression = binaryExpression;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var identifier = EnumerableEmptyCheckParser.FindCheckingIdentifier(_binaryExpression, semanticModel, cancellationToken);
            if (identifier is null)
                return _document;

            // An `&&` combination becomes IsNotNullOrEmpty; any other kind, such as `||`, becomes
            // IsNullOrEmpty.
            var extensionName = _binaryExpression.IsKind(SyntaxKind.LogicalAndExpression)
                ? IsNotNullOrEmptyName
                : IsNullOrEmptyName;
            ExpressionSyntax changedExpression = SyntaxFactoryHelper.CreateSimpleInvocation(identifier, extensionName);
            // With a conditional-access receiver, the call is compared with true so that the
            // replacement stays a bool condition.
            if (identifier is ConditionalAccessExpressionSyntax)
                changedExpression = SyntaxFactory.BinaryExpression(SyntaxKind.EqualsExpression, changedExpression, 
                    SyntaxFactory.LiteralExpression(SyntaxKind.TrueLiteralExpression));
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // Replacing before adding usings matters: _binaryExpression belongs to the original
            // unit, and ReplaceNode can find it only there, not in the new tree that
            // AddUsingDirectives returns.
            var newUnit = unit.ReplaceNode(_binaryExpression, changedExpression);
            newUnit = newUnit.AddUsingDirectives("Norrador.Core.Extensions.EnumerableExtensions");
            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }
    }
}
