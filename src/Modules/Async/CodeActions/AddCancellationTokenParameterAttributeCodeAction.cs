/*
 * Marks a parameter with [EnumeratorCancellation] and makes sure the document imports
 * System.Runtime.CompilerServices. It builds a new parameter node, puts it in place of the old
 * one, and then adds the using directive to the resulting document.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Async.CodeActions
{
    public class AddCancellationTokenParameterAttributeCodeAction : CodeAction
    {
        /// <summary>
        /// The short name has no "Attribute" suffix. C# resolves it to
        /// EnumeratorCancellationAttribute only when System.Runtime.CompilerServices is imported,
        /// which is why the using is added.
        /// </summary>
        private const string EnumeratorCancellationAttributeName = "EnumeratorCancellation";

        private readonly Document _document;

        private readonly ParameterSyntax _parameter;

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        public AddCancellationTokenParameterAttributeCodeAction(Document document, ParameterSyntax parameter,
            string title)
        {
            _document = document;
            _parameter = parameter;
            Title = title;
        }

        protected override async Task<Document?> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            // Adds an EnumeratorCancellation list after any attribute lists the parameter already
            // has.
            var parameterWithAttribute = GetParameterWithAttribute(_parameter);
            // The node is replaced before the using is added, while the document is still the one
            // the parameter was handed over with.
            var newDocument = await _document.ReplaceNode(_parameter, parameterWithAttribute, cancellationToken)
                .ConfigureAwait(false);
            return await newDocument.AddUsingsIfNotExist(cancellationToken,
                    "System.Runtime.CompilerServices")
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Syntax nodes are immutable, so AddAttributeLists returns a new parameter and leaves the
        /// original untouched. The attribute has no arguments.
        /// </summary>
        private ParameterSyntax GetParameterWithAttribute(ParameterSyntax parameter) =>
            parameter.AddAttributeLists(
                SyntaxFactory.AttributeList(
                    SyntaxFactory.SingletonSeparatedList(
                        SyntaxFactory.Attribute(SyntaxFactory.IdentifierName(
                            EnumeratorCancellationAttributeName)))));
    }
}
