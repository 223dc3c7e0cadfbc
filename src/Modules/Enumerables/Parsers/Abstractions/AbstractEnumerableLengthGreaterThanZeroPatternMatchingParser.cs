/*
 * Decides whether an is-pattern tests an array or generic collection with a property pattern on
 * Length or Count against `> 0`, as in `arr is { Length: > 0 }`. Subclasses unwrap the node into
 * the is-pattern and its recursive pattern. IsDesiredNode then checks the tested expression's type
 * and the first Length or Count subpattern. GetNodes contributes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers.Abstractions
{
    public abstract class AbstractEnumerableLengthGreaterThanZeroPatternMatchingParser :
        ISyntaxNodesParser
    {
        protected abstract IsPatternExpressionSyntax GetUnwrappedPattern(SyntaxNode node,
            out RecursivePatternSyntax recursivePattern);
        
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var isPattern = GetUnwrappedPattern(node, out var recursivePattern);
            // Both outputs must be non-null, or the node is not a candidate.
            if (isPattern is null ||
                recursivePattern is null)
                return false;

            var expressionType = semanticModel.GetSymbolInfo(isPattern.Expression, cancellationToken)
                .Symbol?.GetSymbolType();
            if (expressionType is null ||
                expressionType is not IArrayTypeSymbol && !expressionType.IsGenericCollection())
                return false;
            
            // Only the first Length or Count subpattern is examined, so in `{ Count: > 5, Length:
            // > 0 }` the Count part decides and fails. Extended forms like `{ A.Count: > 0 }` have
            // no NameColon and are skipped.
            var subpattern = recursivePattern.PropertyPatternClause?.Subpatterns
                .FirstOrDefault(x => x.NameColon is not null && _lengthMemberNames.Contains(x.NameColon.Name.Identifier.ValueText));
            if (!(subpattern?.Pattern is RelationalPatternSyntax relationalPattern) ||
                !relationalPattern.OperatorToken.IsKind(SyntaxKind.GreaterThanToken) ||
                !(relationalPattern.Expression is LiteralExpressionSyntax patternExpression))
                return false;

            // `{ Length: >= 1 }` fails at the operator check, and `{ Length: > 0u }` fails here
            // because a uint constant is not an int.
            var patternConstantValue = semanticModel.GetConstantValue(patternExpression, cancellationToken).Value;
            return patternConstantValue is int i && i == 0;
        }
        
        private readonly string[] _lengthMemberNames = { "Length", "Count" };
    }
}
