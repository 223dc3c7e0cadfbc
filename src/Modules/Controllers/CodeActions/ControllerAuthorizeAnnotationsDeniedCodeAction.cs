/*
 * Code action for the class-level authorization rule. It rewrites one type declaration without the
 * attribute lists that contain an authorization attribute, then replaces the old node in the
 * document. Leading trivia is detached before the lists change and reattached afterwards, so
 * indentation and comments stay at the top of the declaration.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeActions
{
  public class ControllerAuthorizeAnnotationsDeniedCodeAction : CodeAction
  {
    private readonly Document _document;
    private readonly TypeDeclarationSyntax _typeDeclaration;


    private static readonly string[] AuthorizeAnnotationsNames =
    {
      "Authorize", "AllowAnonymous", "AllAuthorizePolicyFrom", "AnyAuthorizePolicyFrom"
    };


    public override string Title { get; }

    public override string EquivalenceKey => Title;


    public ControllerAuthorizeAnnotationsDeniedCodeAction(Document document, TypeDeclarationSyntax typeDeclaration,
      string title)
    {
      _document = document;
      _typeDeclaration = typeDeclaration;
      Title = title;
    }


    protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
    {
      return await _document.ReplaceNode(
        _typeDeclaration,
        GetChangedNode(),
        cancellationToken).ConfigureAwait(false);
    }


    private SyntaxNode GetChangedNode()
    {
      // A whole attribute list is dropped when any attribute in it has a name starting with one of
      // the four names. For example, the list [Authorize, Produces] is removed with both of its
      // attributes, and a name such as AuthorizeX also matches because only the prefix is
      // compared.
      bool FindAuthorizeAnnotation(AttributeListSyntax attrListSyntax) =>
        AuthorizeAnnotationsNames.Any(name =>
          attrListSyntax.Attributes.Any(attrSyntax => attrSyntax.Name.ToString().StartsWith(name)));


      var attributeLists = _typeDeclaration.AttributeLists.Where(x => !FindAuthorizeAnnotation(x));
      var oldLeadingTrivia = _typeDeclaration.GetLeadingTrivia();

      var newNode = _typeDeclaration
        .WithLeadingTrivia()
        .WithAttributeLists(new SyntaxList<AttributeListSyntax>(attributeLists));

      return newNode
        .WithLeadingTrivia(oldLeadingTrivia);
    }
  }
}
