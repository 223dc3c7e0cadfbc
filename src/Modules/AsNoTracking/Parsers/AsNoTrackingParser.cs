/*
 * Finds query chains on a DbContext instance that call both Include and AsNoTracking. GetNodes
 * walks every invocation inside a class declaration and keeps those that pass the inherited
 * IsDesiredNode check, and this parser's own test lives in the IsDesiredNodeInternal override.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.AsNoTracking.Parsers {
    /// <summary>
    ///     Парсер для таких ситуаций:
    /// <code>
    /// var requestVersion = await _requestsLogsDbContext.RequestsLogs
    ///     .Include(_ =>_.User)
    ///     .AsNoTracking()
    ///     .OrderByDescending(x => x.DateTime)
    ///     .Where(x => x.SessionId == sessionId && x.RequestType == "FET")
    ///     .Select(x => x.RequestXml)
    ///     .FirstOrDefaultAsync(cancellationToken);
    /// </code>
    /// </summary>
    public class AsNoTrackingParser : CommonInvocationChainParser {
        /// <inheritdoc />
        public override IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) {
            // Only class declarations are searched, so any other node kind yields an empty
            // sequence.
            if (!(node is ClassDeclarationSyntax classDeclaration)) {
                return Enumerable.Empty<SyntaxNode>();
            }
            return classDeclaration.DescendantNodes()
                .OfType<InvocationExpressionSyntax>()
                .Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
        }
        /// <inheritdoc />
        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation,
            SemanticModel semanticModel, CancellationToken cancellationToken) {
            if (!invocation.HasInstanceOfTypeName("DbContext", semanticModel, cancellationToken)) {
                return false;
            }
            var methodsNames = new[] { "AsNoTracking", "Include" };
            // In a fluent chain each earlier call is nested inside the expression of the next, so
            // the descendants of an outer invocation include every call before it, and calls
            // inside lambda arguments as well.
            var methodsNamesInInvocationChain = invocation.DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .Select(x => x.GetCalledMethod());
            // Both names are required in any order. In the documented example every invocation
            // from AsNoTracking outward contains Include, so one chain can produce several
            // matching nodes.
            return methodsNames.All(x => methodsNamesInInvocationChain.Contains(x));
        }
    }
}
