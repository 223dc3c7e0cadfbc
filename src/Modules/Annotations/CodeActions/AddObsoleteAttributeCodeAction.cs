/*
 * Copies the Obsolete attribute from a base definition of a method onto the overriding or
 * implementing method, then makes sure the file imports System. The method's definitions are
 * resolved through the semantic model. The first definition carrying the attribute is chosen, and
 * the attribute syntax is read from its source declaration. Whenever any step finds nothing, the
 * original document is returned unchanged, so the action never throws for lack of a match.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Annotations.CodeActions
{
    public class AddObsoleteAttributeCodeAction : CodeAction
    {
        /// <summary>
        /// Matched as a prefix below, so both "Obsolete" and "ObsoleteAttribute" are recognized.
        /// </summary>
        private const string ObsoleteAttributeName = "Obsolete";

        private readonly Document _document;
        private readonly MethodDeclarationSyntax _method;

        public override string Title { get; }
        /// <summary>
        /// Actions with equal titles share this key and are treated as the same fix when applied in
        /// bulk.
        /// </summary>
        public override string EquivalenceKey => Title;

        public AddObsoleteAttributeCodeAction(Document document, MethodDeclarationSyntax method, string title)
        {
            _document = document;
            _method = method;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            // Only the first definition whose attributes include Obsolete is used; others are
            // ignored.
            var symbol = _method.GetMethodDefinitions(semanticModel, cancellationToken).FirstOrDefault(x => x.ContainsAttributeName(ObsoleteAttributeName));
            var reference = symbol?.DeclaringSyntaxReferences.FirstOrDefault();
            // Definitions that come from metadata have no declaring syntax, so they end up here
            // and leave the document untouched.
            if (reference is null)
            {
#pragma warning disable ALCount_02 // [!] Требуется поддержка контекста, т.к код будет использован в других методах
                return _document;
#pragma warning restore ALCount_02 // [!] Требуется поддержка контекста, т.к код будет использован в других методах
            }

            var baseMethodReference = await reference!.GetSyntaxAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            var changedMethod = GetChangedNode(baseMethodReference);
            if (changedMethod is null)
            {
                return _document;
            }

            // System is added because the copied attribute may be written by its short name.
            var updatedDocument = await _document.ReplaceNode(_method, changedMethod, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            return await updatedDocument.AddUsingsIfNotExist(cancellationToken, "System").ConfigureAwait(continueOnCapturedContext: false);
        }

        private SyntaxNode? GetChangedNode(SyntaxNode baseMethodReference)
        {
            // Null when the declaring syntax is not a method declaration.
            if (!(baseMethodReference is MethodDeclarationSyntax baseMethod))
            {
                return null;
            }

            var baseAttribute = baseMethod.AttributeLists.SelectMany(x => x.Attributes).FirstOrDefault(x => x.Name.ToString().StartsWith(ObsoleteAttributeName, StringComparison.Ordinal));
            if (baseAttribute is null)
            {
                return null;
            }

            // The base attribute node is reused as is, so its message and error arguments are
            // carried over, and it goes into its own new bracketed list appended after any
            // existing ones.
            var changedAttributeLists = _method.AttributeLists.Add(SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(baseAttribute)));
            var originalLeadingTrivia = _method.GetLeadingTrivia();

            // Leading trivia sits on the first token. Without stripping and reattaching it, a
            // method with no attributes would get the new list before its doc comment and
            // indentation. Example: "/// doc\n    public override void M()" yields "/// doc\n
            // [Obsolete(...)]public override void M()".
            var changedMethodWithoutTrivia = _method
                .WithLeadingTrivia()
                .WithAttributeLists(changedAttributeLists);

            return changedMethodWithoutTrivia.WithLeadingTrivia(originalLeadingTrivia);
        }
    }
}
