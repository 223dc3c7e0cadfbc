/*
 * Code action that makes a controller method use a CancellationToken parameter in place of the
 * member-access expressions that RequestAbortedExpressionParser finds in it. It reuses the first
 * existing CancellationToken parameter, or otherwise a name built from "token", and replaces every
 * found expression with that name. It adds the parameter if the method had none and writes the
 * method back into its compilation unit along with a System.Threading using. The replacements must
 * happen on the original method, whose nodes the parser returned, before the parameter list
 * changes.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeActions
{
  public class RequestAbortedExpressionCodeAction : CodeAction
  {
    private readonly Document _document;
    private readonly MethodDeclarationSyntax _method;
    /// <summary>
    /// Each action gets its own parser instance, and only the member-access expressions among the
    /// nodes it returns are used.
    /// </summary>
    private readonly ISyntaxNodesParser _parser = new RequestAbortedExpressionParser();


    public RequestAbortedExpressionCodeAction(Document document, MethodDeclarationSyntax method, string title)
    {
      _document = document;
      _method = method;
      Title = title;
    }

    public override string Title { get; }

    public override string EquivalenceKey => Title;



    protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
    {
      var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

      var cancellationTokenParameter = _method
        .GetParametersByType<System.Threading.CancellationToken>(semanticModel!, cancellationToken)
        .FirstOrDefault();

      // An existing parameter's name takes precedence; otherwise UniqueNamingService derives a
      // name for this method from "token".
      var tokenName =
        cancellationTokenParameter?.Identifier.ValueText
        ?? UniqueNamingService.GetUniqueMethodParameterName(_method, "token");

      var memberAccessExpressionSyntaxes = _parser
        .GetNodes(_method, semanticModel, cancellationToken)
        .OfType<MemberAccessExpressionSyntax>();


      SyntaxNode? NodeReplacer(
        MemberAccessExpressionSyntax _,
        MemberAccessExpressionSyntax __) => SyntaxFactory.IdentifierName(tokenName);


      // ReplaceNodes needs nodes that belong to _method itself, so this runs before a parameter is
      // added. Each match, for example HttpContext.RequestAborted, becomes the bare token
      // identifier.
      var changedMethod = _method
        .ReplaceNodes(memberAccessExpressionSyntaxes, NodeReplacer);


      if (cancellationTokenParameter is null)
        changedMethod = AddMethodCancellationTokenParameter(changedMethod, tokenName);


      var compilationSyntax = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
      // The root is fetched so that _method, which belongs to it, can be swapped for the changed
      // method. Working at this level also lets the System.Threading using be added in the same
      // step.
      var compilationSyntaxWithChangedMethod = compilationSyntax
        .ReplaceNode(
          _method,
          changedMethod)
        .AddUsingDirectives(new [] { "System.Threading" });

      return await _document.ReplaceNode(
        compilationSyntax,
        compilationSyntaxWithChangedMethod,
        cancellationToken
      ).ConfigureAwait(false);
    }


    private static MethodDeclarationSyntax AddMethodCancellationTokenParameter(
      MethodDeclarationSyntax method,
      string? tokenName)
    {
      // If any parameter already has a default value, the new last parameter gets "default" as
      // well, because C# does not allow a required parameter after an optional one.
      var optionalParameter = method.ParameterList
        .Parameters.Any(x => x.Default is not null)
        ? "default"
        : string.Empty;

      return method.AddMethodParameter(
        nameof(CancellationToken),
        tokenName,
        optionalParameter
      );
    }
  }
}
