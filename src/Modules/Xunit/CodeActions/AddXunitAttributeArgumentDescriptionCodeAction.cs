/*
 * Code action that writes a DisplayName argument built from the test method's name.
 * GetChangedDocumentAsync reruns DisplayNameAttributeParameterEmptyParser over the class holding
 * the diagnosed attribute. It rewrites every attribute the parser yields through
 * GetChangedAttribute in one pass, then swaps the rewritten class into the document.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Xunit.Parsers;

namespace Norrador.Core.Analyzers.Modules.Xunit.CodeActions
{
    public class AddXunitAttributeArgumentDescriptionCodeAction : CodeAction
    {
        private const string ArgumentName = "DisplayName";
        private const string AsyncKeywordText = "async";
        
        private readonly AttributeSyntax _attribute;
        private readonly Document _document;
        /// <summary>
        /// Each action owns its parser instance, which decides which attributes in the class get
        /// rewritten.
        /// </summary>
        private readonly ISyntaxNodesParser _parser = new DisplayNameAttributeParameterEmptyParser();
        
        public AddXunitAttributeArgumentDescriptionCodeAction (Document document, AttributeSyntax attribute,
                                                               string title)
        {
            _document = document;
            _attribute = attribute;
            Title = title;
        }

        public override string Title { get; }
        
        /// <summary>
        /// Actions with the same title share an equivalence key, which Roslyn uses to group them
        /// when one action is applied across many diagnostics.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync (CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var classDeclaration = _attribute.FindFirstParent<ClassDeclarationSyntax>();
            // Without an enclosing class declaration there is nothing to rewrite, and the original
            // document is returned.
            if (classDeclaration is null)
                return _document;
            // The stored attribute only locates the class; every attribute the parser reports in
            // it is rewritten, not just the diagnosed one.
            var attributes = _parser
                             .GetNodes(classDeclaration, semanticModel, cancellationToken)
                             .OfType<AttributeSyntax>();
            // ReplaceNodes rewrites all of them against the original tree in one step. Replacing
            // them one by one would leave the later nodes pointing into a superseded tree.
            var changedClassDeclaration = classDeclaration.ReplaceNodes
                                                                (attributes, (original, _) => GetChangedAttribute (original));
            return await _document.ReplaceNode(classDeclaration, changedClassDeclaration, cancellationToken)
                                  .ConfigureAwait(false);
        }

        private static AttributeSyntax GetChangedAttribute (AttributeSyntax originalAttribute)
        {
            var methodName = originalAttribute.FindFirstParent<MethodDeclarationSyntax>()
                                              ?.Identifier.ValueText;
            // Attributes with no enclosing named method are returned unchanged.
            if (string.IsNullOrEmpty(methodName))
                return originalAttribute;
            // Relies on the parser yielding only attributes whose argument list already holds a
            // DisplayName argument, because the lookup below calls First on a non-null
            // ArgumentList.
            var displayNameArgument = SyntaxFactory.AttributeArgument(
                                                       SyntaxFactory.LiteralExpression(
                                                                        SyntaxKind.StringLiteralExpression,
                                                                        SyntaxFactory.Literal(GetAttributeDescription(methodName))))
                                                   .WithNameEquals(SyntaxFactory.NameEquals(SyntaxFactory.IdentifierName(ArgumentName)));
            // Only the empty DisplayName argument is replaced, so other arguments such as Skip
            // stay as they are.
            return originalAttribute.ReplaceNode(
                                        originalAttribute.ArgumentList!.Arguments
                                                         .First(x => x.NameEquals?.Name.ToString() == ArgumentName),
                                        displayNameArgument);
        }

        /// <summary>
        /// Splits before each capital or underscore except at position 0. It drops underscores,
        /// lower-cases, removes empty pieces and a standalone async, then joins with spaces and
        /// applies FirstToUpper. For example, GetUser_ReturnsNullAsync splits into get, user, _,
        /// returns, null and async, which gives "get user returns null" before FirstToUpper; GetID
        /// gives "get i d".
        /// </summary>
        private static string GetAttributeDescription (string methodName) =>
            string.Join(" ", Regex.Split(methodName, "(?<!^)(?=[A-Z_])")
                                  .Select(x => x.Replace("_", string.Empty).ToLower())
                                  .Where(x => !string.IsNullOrWhiteSpace(x) &&
                                              !x.Equals(AsyncKeywordText, StringComparison.OrdinalIgnoreCase)))
                  .FirstToUpper();
    }
}
