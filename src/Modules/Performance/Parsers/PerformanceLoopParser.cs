/*
 * Reports invocations inside a method's loop bodies when the invoked member's type, or any of its
 * base types, is one the configured options provider expects. GetLocations does the work, and
 * IsDesiredNode only asks whether it found any location. Only while, do, for and foreach loops
 * whose body is a braced block are examined; loop headers and conditions are not scanned.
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
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.Performance.Parsers
{
    /// <summary>
    ///     Парсер для работы с циклами.
    /// </summary>
    public class PerformanceLoopParser : AbstractParametrizedParser<PerformanceLoopConfigProvider>, ISyntaxNodesLocator
    {
        /// <inheritdoc />
        public override bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => GetLocations(node, semanticModel, cancellationToken).IsNotNullOrEmpty();

        /// <inheritdoc />
        public IEnumerable<Location> GetLocations(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Expression-bodied methods have no Body, so they produce nothing.
            if (!(node is MethodDeclarationSyntax methodDeclarationSyntax) || methodDeclarationSyntax.Body is null)
                return Enumerable.Empty<Location>();

            // Nested loops are each collected; a call in an inner loop is reported once, however
            // many loop blocks enclose it.
            var loops = methodDeclarationSyntax.Body.DescendantNodes()
                                               .Where(NodeIsLoop)
                                               .Select(GetLoopBlock)
                                               .Where(x => x is not null)
                                               .ToList();

            // An empty list here means the method has no loop with a braced body.
            if (loops.IsNullOrEmpty())
                return Enumerable.Empty<Location>();

            var nodes = loops.SelectMany(x => x.DescendantNodes()).Distinct();

            return nodes.OfType<InvocationExpressionSyntax>()
                        .Where(x => IsExpectedIdentifier(x.GetInvocationIdentifier(), semanticModel, cancellationToken))
                        .Select(x => x.GetLocation())
                        .Where(x => x != Location.None);
        }

        /// <summary>
        /// A loop written without braces, such as for (...) x.Run();, has a non-block Statement, so
        /// the cast gives null and the caller's null filter drops the loop.
        /// </summary>
        private static BlockSyntax GetLoopBlock(SyntaxNode node)
            => (node switch
            {
                WhileStatementSyntax whileStatementSyntax => whileStatementSyntax.Statement,
                DoStatementSyntax doStatementSyntax => doStatementSyntax.Statement,
                ForStatementSyntax forStatementSyntax => forStatementSyntax.Statement,
                ForEachStatementSyntax forEachStatementSyntax => forEachStatementSyntax.Statement,
                _ => null
            }) as BlockSyntax;

        private bool IsExpectedIdentifier(ExpressionSyntax identifier, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (identifier is null)
                return false;

            // Identifiers that do not resolve have no symbol and are skipped.
            var symbol = semanticModel.GetSymbolInfo(identifier, cancellationToken).Symbol;
            var typeSymbol = symbol?.GetSymbolType();
            if (typeSymbol is null)
                return false;

            // Checking the whole base hierarchy plus the type itself lets a derived type match
            // when only one of its ancestors is listed in the configuration.
            return typeSymbol.GetAllBaseTypes(withFullHierarchy: true)
                             .Append(typeSymbol)
                             .Any(OptionsProvider.IsExpectedType);
        }

        /// <summary>
        /// Only these four statement kinds count; LINQ calls such as Select are not treated as
        /// loops.
        /// </summary>
        private static bool NodeIsLoop(SyntaxNode node)
            => node is ForStatementSyntax or WhileStatementSyntax or DoStatementSyntax or ForEachStatementSyntax;
    }
}
