/*
 * Decides whether a statement node has a body that is not a braced block; GetNodes yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.Parsers
{
    public class StatementsBlockBracesExistParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<SyntaxNode>();
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var body = node.GetExpectedStatementBody();
            if (body is null)
                return false;

            // An else followed directly by if forms an else-if chain. The inner if is reported on
            // its own, so the clause itself is skipped.
            if (node is ElseClauseSyntax && body is IfStatementSyntax)
                return false;

            // For example, while (x) i++; is reported.
            return body is not BlockSyntax;
        }
    }
}
