using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Collections;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Controllers.Parsers
{
    public partial class AuthorizeAnnotationsExistParser : ISyntaxNodesParser
    {
        /// <summary>
        /// These are the attribute names that count as an authorization decision.
        /// </summary>
        private static readonly string[] AuthorizeAnnotationsNames =
        {
            "Authorize",
            "AllowAnonymous",
            "AllAuthorizePolicyFrom",
            "AnyAuthorizePolicyFrom",
        };

        /// <summary>
        /// This parser reports no child nodes, so any diagnostic applies to the node itself.
        /// </summary>
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => Enumerable.Empty<SyntaxNode>();
    }
}
