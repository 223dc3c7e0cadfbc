/*
 * Code action that adds a verb attribute such as [HttpGet] to one method declaration and, when a
 * namespace is given, makes sure a using directive for it exists. The method node is rebuilt with
 * an extra attribute list and its original leading trivia restored, then swapped into the
 * document. The using step runs on the already changed document, so both edits end up in the
 * single returned document.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeActions
{
  public class AddEndpointAttributeCodeAction : CodeAction
  {
    private readonly Document _document;
    private readonly string _attributeName;
    private readonly MethodDeclarationSyntax _methodDeclaration;
    /// <summary>
    /// Stays empty when the four-argument constructor is used, which makes GetChangedDocumentAsync
    /// skip the using step.
    /// </summary>
    private readonly string _neededNamespace = string.Empty;


    public override string Title { get; }

    /// <summary>
    /// Because the title is also the equivalence key, actions with equal titles are grouped as one
    /// fix when applied to many diagnostics at once.
    /// </summary>
    public override string EquivalenceKey => Title;

    public AddEndpointAttributeCodeAction(Document document, MethodDeclarationSyntax methodDeclaration,
      string attributeName, string title)
    {
      _document = document;
      _methodDeclaration = methodDeclaration;
      _attributeName = attributeName;
      Title = title;
    }


    public AddEndpointAttributeCodeAction(
      Document document,
      MethodDeclarationSyntax methodDeclaration,
      string attributeName,
      string title,
      string neededNamespace)
    {
      _document = document;
      _attributeName = attributeName;
      _methodDeclaration = methodDeclaration;
      _neededNamespace = neededNamespace;
      Title = title;
    }


    protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
    {
      var changedDocument = await _document
        .ReplaceNode(
          _methodDeclaration,
          GetChangedNode(_methodDeclaration, _attributeName),
          cancellationToken)
        .ConfigureAwait(false);

      return string.IsNullOrEmpty(_neededNamespace)
        ? changedDocument
        : await changedDocument
          .AddUsingsIfNotExist(cancellationToken, _neededNamespace)
          .ConfigureAwait(false);
    }

    /// <summary>
    /// The new attribute goes into its own bracketed list after any existing lists, so [Route("x")]
    /// stays in place and [HttpGet] follows it.
    /// </summary>
    private static SyntaxNode GetChangedNode(MethodDeclarationSyntax methodDeclaration, string attributeName)
    {
      var attribute = SyntaxFactory.Attribute(SyntaxFactory.IdentifierName(attributeName));

      var attributeList = methodDeclaration.AttributeLists.Add(
        SyntaxFactory.AttributeList(
          SyntaxFactory.SingletonSeparatedList(attribute)));


      // The leading trivia holds indentation, comments and doc comments. It is removed before the
      // list is added and put back afterwards, so it stays above the first attribute list instead
      // of landing between attributes and method.
      var oldLeadingTrivia = methodDeclaration.GetLeadingTrivia();

      var newNode = methodDeclaration
        .WithLeadingTrivia()
        .WithAttributeLists(attributeList);

      return newNode
        .WithLeadingTrivia(oldLeadingTrivia);
    }
  }
}
