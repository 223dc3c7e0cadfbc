/*
 * Adds an empty Justification named argument to a SuppressMessage attribute by replacing the
 * attribute node in the document. It works whether or not the attribute already has an argument
 * list, and it appends after any existing arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Annotations.CodeActions
{
    public class AddSuppressMessageAttributeJustificationArgumentCodeAction : CodeAction
    {
        private const string AnnotationName = "SuppressMessage";
        private const string ArgumentName = "Justification";
        private readonly AttributeSyntax _attribute;
        private readonly Document _document;

        public AddSuppressMessageAttributeJustificationArgumentCodeAction(Document document, AttributeSyntax attribute, string title)
        {
            _document = document;
            _attribute = attribute;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Builds the named argument Justification = "", leaving the reason for the user to
            // fill in.
            var newArgument = SyntaxFactory.AttributeArgument(expression: SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(string.Empty)))
                .WithNameEquals(SyntaxFactory.NameEquals(SyntaxFactory.IdentifierName(ArgumentName)));

            // An attribute written without parentheses has a null ArgumentList, so an empty one is
            // created; e.g. [SuppressMessage] becomes [SuppressMessage(Justification = "")], while
            // [SuppressMessage("Style", "X")] gains it as a third argument.
            var argumentList = _attribute.ArgumentList ?? SyntaxFactory.AttributeArgumentList();
            var newArguments = argumentList.WithArguments(argumentList.Arguments.Add(newArgument));
            return await _document.ReplaceNode(_attribute, _attribute.WithArgumentList(newArguments), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
