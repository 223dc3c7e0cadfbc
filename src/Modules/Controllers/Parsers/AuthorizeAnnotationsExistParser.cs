/*
 * Decides which controller methods lack an authorization attribute of their own. IsDesiredNode is
 * one short-circuit chain: the node must be a method declaration that is public and not static,
 * inside a class that IsController accepts, with a resolvable method symbol, and that symbol must
 * carry none of the listed attributes. A failure at any step rejects the node without evaluating
 * the later steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Controllers.Parsers
{
    public partial class AuthorizeAnnotationsExistParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Matching is by name through ContainsAttributeName, and Any stops at the first name
        /// found, so a single attribute from this list is enough.
        /// </summary>
        private static readonly string[] AuthorizeAnnotationsNames =
        {
            "Authorize",
            "AllowAnonymous",
            "AllAuthorizePolicyFrom",
            "AnyAuthorizePolicyFrom",
        };

        /// <summary>
        /// Supplies no child nodes; the method itself is the node that gets classified.
        /// </summary>
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => Enumerable.Empty<SyntaxNode>();

        /// <summary>
        /// A public, non-static controller method whose own attributes make no authorization
        /// decision; an attribute on the class does not count.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => node is MethodDeclarationSyntax method
               && method.HasAnyModifiers(SyntaxKind.PublicKeyword)
               && !method.HasAnyModifiers(SyntaxKind.StaticKeyword)
               && method.FindFirstParent<ClassDeclarationSyntax>().IsController(semanticModel, cancellationToken)
               && method.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken) is { } symbol
               && !HasAuthorizeAnnotation(symbol);

        /// <summary>
        /// Shared with the controller-level check, so both read the same attribute names.
        /// </summary>
        internal static bool HasAuthorizeAnnotation(ISymbol? symbol)
            => AuthorizeAnnotationsNames.Any(name => symbol.ContainsAttributeName(name));
    }
}
