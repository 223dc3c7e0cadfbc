using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.Parsers
{
    /// <summary>
    /// Parser for NORRADOR03007. GetNodes yields an empty sequence for any input.
    /// </summary>
    public class RequiredPropertyInitializerParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<SyntaxNode>();
        }

        /// <summary>
        /// A required property with an initializer, which the object initializer always overwrites.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return node is PropertyDeclarationSyntax { Initializer: not null } property
                   && property.Modifiers.Any(SyntaxKind.RequiredKeyword);
        }
    }
}
