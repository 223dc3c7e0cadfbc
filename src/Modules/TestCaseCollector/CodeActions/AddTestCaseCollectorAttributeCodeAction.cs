/*
 * Rewrites a class declaration to carry `[GenerateTestCaseCollector(true,
 * ServiceLifetime.Transient)]` and adds using directives for the namespaces of the attribute and
 * of ServiceLifetime. The class is replaced in the compilation unit first, the usings are added
 * next, and then the whole unit is swapped into the document.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.TestCaseCollector.CodeActions
{
    public class AddTestCaseCollectorAttributeCodeAction : CodeAction
    {
        private const string ServiceLifetimeName = "ServiceLifetime";
        private const string ServiceLifetimeTransientName = "Transient";

        private readonly Document _document;
        private readonly ClassDeclarationSyntax _classDeclaration;
        public override string Title { get; }
        /// <summary>
        /// Roslyn groups actions that share an equivalence key for Fix All, so every instance with
        /// the same title falls into one group.
        /// </summary>
        public override string EquivalenceKey => Title;

        public AddTestCaseCollectorAttributeCodeAction(Document document, ClassDeclarationSyntax classDeclaration,
            string title)
        {
            _document = document;
            _classDeclaration = classDeclaration;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var attributes = _classDeclaration.AttributeLists.Add(
                SyntaxFactory.AttributeList(SyntaxFactory.SingletonSeparatedList(CreateAttribute())));
            // The leading trivia moves from the class's first token onto the new first token, the
            // attribute list. Doc comments and indentation therefore stay above the attribute
            // instead of landing between it and the class keyword.
            var leadingTrivia = _classDeclaration.GetLeadingTrivia();

            var newClass = _classDeclaration.WithLeadingTrivia().WithAttributeLists(attributes);
            // ReplaceNode has to run on the original unit, which still contains _classDeclaration.
            // After AddUsingDirectives the node would no longer belong to the tree.
            var newUnit = unit.ReplaceNode(_classDeclaration, newClass.WithLeadingTrivia(leadingTrivia));

            newUnit = newUnit.AddUsingDirectives("Norrador.Core.TestCaseCollector",
                "Microsoft.Extensions.DependencyInjection");

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Separated lists alternate nodes and separators, which is why an explicit comma token
        /// sits between the two arguments.
        /// </summary>
        private static AttributeSyntax CreateAttribute() =>
            SyntaxFactory.Attribute(SyntaxFactory.IdentifierName("GenerateTestCaseCollector"))
                .WithArgumentList(SyntaxFactory.AttributeArgumentList(SyntaxFactory.SeparatedList<AttributeArgumentSyntax>(
                    new SyntaxNodeOrToken[]
                    {
                        SyntaxFactory.AttributeArgument(SyntaxFactory.LiteralExpression(SyntaxKind.TrueLiteralExpression)),
                        SyntaxFactory.Token(SyntaxKind.CommaToken),
                        SyntaxFactory.AttributeArgument(SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                            SyntaxFactory.IdentifierName(ServiceLifetimeName),
                            SyntaxFactory.IdentifierName(ServiceLifetimeTransientName)))
                    }
                )));
    }
}
