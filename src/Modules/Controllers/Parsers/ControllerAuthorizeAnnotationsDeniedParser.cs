/*
 * Selects controller classes that carry an authorization attribute at class level while every
 * public method already carries one itself. The checks run in order: the node must be a class that
 * IsController accepts, then each public method is tested with
 * AuthorizeAnnotationsExistParser.HasAuthorizeAnnotation, and only after that is the class symbol
 * resolved and tested with the same helper.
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
    public partial class ControllerAuthorizeAnnotationsDeniedParser : ISyntaxNodesParser
    {
        private static readonly string[] AuthorizeAnnotationsNames =
        {
            "Authorize",
            "AllowAnonymous",
            "AllAuthorizePolicyFrom",
            "AnyAuthorizePolicyFrom",
        };

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not ClassDeclarationSyntax declaration || !declaration.IsController(semanticModel, cancellationToken))
            {
                return false;
            }

            // Example: a controller with Get marked Authorize and Post marked AllowAnonymous
            // passes this step. If Post had neither attribute, the class is rejected here, before
            // the class's own attributes are examined.
            if (!AllMethodsHasAuthorizeAnnotations(declaration, semanticModel, cancellationToken))
            {
                return false;
            }

            var symbol = declaration.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken);

            // If the class symbol cannot be resolved, the class is rejected instead of being
            // passed to the attribute test.
            if (symbol is null)
            {
                return false;
            }

            return AuthorizeAnnotationsExistParser.HasAuthorizeAnnotation(symbol);
        }

        /// <summary>
        /// Static public methods are counted here as well. All returns true on an empty sequence,
        /// so a controller with no public methods passes this check.
        /// </summary>
        private static bool AllMethodsHasAuthorizeAnnotations(ClassDeclarationSyntax declaration,
            SemanticModel semanticModel, CancellationToken cancellationToken)
            => declaration.Members
                .OfType<MethodDeclarationSyntax>()
                .Where(method => method.HasAnyModifiers(SyntaxKind.PublicKeyword))
                .All(method => AuthorizeAnnotationsExistParser.HasAuthorizeAnnotation(
                    method.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken)));
    }
}
