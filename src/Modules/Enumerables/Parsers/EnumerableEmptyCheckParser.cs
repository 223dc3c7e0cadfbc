/*
 * Recognises a null check joined to an emptiness check on the same enumerable, such as items ==
 * null || items.Count == 0 or items != null && items.Any(), and reports the checked expression.
 * IsDesiredNode filters candidate && and || expressions, then FindCheckingIdentifier takes one
 * enumerable operand from the null test on the left and one from the emptiness test on the right,
 * compares their text, and checks that the right-hand operator suits the logical operator. Both
 * walks descend the syntax tree recursively and use the semantic model to stop at the first
 * expression of enumerable type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Parsers
{
    public class EnumerableEmptyCheckParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Only the parameterless form counts, so Any(predicate) never forms an emptiness check.
        /// </summary>
        private const string AnyEnumerableExtensionsMethodName = "Any";
        private const string EnumerableExtensionsName = "EnumerableExtensions";
        /// <summary>
        /// Decides whether a right operand such as items.Count == 0 is a length or count comparison
        /// before GetRightIdentifier descends into its left side.
        /// </summary>
        private static readonly ISyntaxNodesParser LengthCheckParser = new EnumerableCommonLengthCheckParser();

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<SyntaxNode>();
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The null test must be the left operand and the emptiness test the right one, so
            // items.Any() && items != null is not matched.
            if (!(node is BinaryExpressionSyntax binaryExpression) || !binaryExpression.IsKind(SyntaxKind.LogicalAndExpression) && !binaryExpression.IsKind(SyntaxKind.LogicalOrExpression))
            {
                return false;
            }

            if (!semanticModel.IsNotInExpressionArgument(binaryExpression, cancellationToken))
            {
                return false;
            }

            // Exclude builtin extensions
            if (node.FindFirstParent<TypeDeclarationSyntax>()?.Identifier.ValueText.Equals(EnumerableExtensionsName, StringComparison.Ordinal) == true)
            {
                return false;
            }

            return !(FindCheckingIdentifier(binaryExpression, semanticModel, cancellationToken) is null);
        }

        /// <summary>
        /// Returns the enumerable expression only when both sides name it. For items == null ||
        /// items.Count == 0, the left side yields items and the right side reaches items through
        /// its Count access. The texts match and == suits ||, so items is returned; with &gt; in
        /// place of == under ||, the result is null.
        /// </summary>
        public static ExpressionSyntax? FindCheckingIdentifier(BinaryExpressionSyntax binaryExpression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            ExpressionSyntax? leftIdentifier = FindLeftIdentifier(binaryExpression, semanticModel, cancellationToken);
            ExpressionSyntax? rightIdentifier = GetRightIdentifier(binaryExpression.Right, semanticModel, cancellationToken);

            if (leftIdentifier is null || rightIdentifier is null || !ToStringWithoutNullConditional(leftIdentifier).Equals(ToStringWithoutNullConditional(rightIdentifier), StringComparison.Ordinal))
            {
                return null;
            }

            return IsValidCondition(binaryExpression) ? leftIdentifier : null;

            // Every question mark is removed from the text, so x?.Items on one side matches
            // x.Items on the other.
            static string ToStringWithoutNullConditional(ExpressionSyntax expression) => expression.ToString().Replace("?", string.Empty);
        }

        /// <summary>
        /// Resolves the symbol's type and looks through it and the types GetAllBaseTypes returns
        /// for it for an original definition whose metadata name ends in IEnumerable`1.
        /// </summary>
        private static bool IsEnumerableType(ExpressionSyntax expression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // For x?.Items, the symbol is resolved on the WhenNotNull part .Items, so the member's
            // type is tested rather than the conditional expression as a whole.
            if (expression is ConditionalAccessExpressionSyntax conditionalAccess)
            {
                expression = conditionalAccess.WhenNotNull;
            }

            ITypeSymbol? type = semanticModel.GetSymbolInfo(expression, cancellationToken).Symbol?.GetSymbolType();
            IEnumerable<ITypeSymbol> types = type.GetAllBaseTypes(withFullHierarchy: true).Append(type!);
            return types.Any(type => type?.OriginalDefinition.MetadataName.EndsWith("IEnumerable`1") == true);
        }

        /// <summary>
        /// With ||, an emptiness check is accepted: a negated Any(), an == or a &lt; comparison.
        /// With &amp;&amp;, a non-emptiness check: &gt;, != or a bare Any().
        /// </summary>
        private static bool IsValidCondition([NotNull] BinaryExpressionSyntax binaryExpression)
        {
            if (binaryExpression.IsKind(SyntaxKind.LogicalOrExpression))
            {
                return IsUnaryAnyInvocation(binaryExpression) || IsRightKind(SyntaxKind.EqualsExpression) || IsRightKind(SyntaxKind.LessThanExpression);
            }

            return IsRightKind(SyntaxKind.GreaterThanExpression) || IsRightKind(SyntaxKind.NotEqualsExpression) ||
                   binaryExpression.Right is InvocationExpressionSyntax invocation && IsAnyInvocation(invocation);

            bool IsRightKind(SyntaxKind kind) => binaryExpression.Right.IsKind(kind);
        }

        /// <summary>
        /// True for a call to Any with no arguments; a null invocation gives false.
        /// </summary>
        private static bool IsAnyInvocation(InvocationExpressionSyntax? invocation)
        {
            return invocation is not null && invocation.IsInvokeMethod(AnyEnumerableExtensionsMethodName) && !invocation.ArgumentList.Arguments.Any();
        }

        private static bool IsUnaryAnyInvocation(BinaryExpressionSyntax binaryExpression)
        {
            // The Any call must be the direct operand, as in !items.Any(); in !(items.Any()) the
            // operand is parenthesised, so the result is false.
            if (binaryExpression.Right is not PrefixUnaryExpressionSyntax prefixUnaryExpression)
            {
                return false;
            }

            return prefixUnaryExpression.Operand is InvocationExpressionSyntax operand && IsAnyInvocation(operand);
        }

        /// <summary>
        /// Descends through the emptiness test until it reaches an enumerable-typed expression. For
        /// !items.Any(), the prefix unary gives items.Any(), the Any call gives items.Any, and
        /// unless that access is itself judged enumerable the walk moves on to items. Any node
        /// shape not listed yields null.
        /// </summary>
        private static ExpressionSyntax? GetRightIdentifier(ExpressionSyntax? expression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return expression switch
            {
                IdentifierNameSyntax identifier when IsEnumerableType(identifier, semanticModel, cancellationToken) => identifier,
                BinaryExpressionSyntax binaryExpression when LengthCheckParser.IsDesiredNode(binaryExpression, semanticModel, cancellationToken) => GetRightIdentifier(binaryExpression.Left, semanticModel, cancellationToken),
                MemberAccessExpressionSyntax memberAccess when IsEnumerableType(memberAccess, semanticModel, cancellationToken) => memberAccess,
                MemberAccessExpressionSyntax memberAccess => GetRightIdentifier(memberAccess.Expression, semanticModel, cancellationToken),
                ConditionalAccessExpressionSyntax conditionalAccess when IsEnumerableType(conditionalAccess, semanticModel, cancellationToken) => conditionalAccess,
                ConditionalAccessExpressionSyntax conditionalAccess => GetRightIdentifier(conditionalAccess.Expression, semanticModel, cancellationToken),
                // Any()
                InvocationExpressionSyntax invocation when IsAnyInvocation(invocation) => GetRightIdentifier(invocation.Expression, semanticModel, cancellationToken),
                PrefixUnaryExpressionSyntax prefixUnaryExpression => GetRightIdentifier(prefixUnaryExpression.Operand, semanticModel, cancellationToken),
                _ => null
            };
        }

        /// <summary>
        /// Descends through the null test. From items == null || ..., the outer binary and then
        /// items == null both lead to their Left, ending at items. For x.Items is null, the
        /// is-pattern leads to x.Items, which is returned if enumerable and otherwise reduced to x.
        /// </summary>
        private static ExpressionSyntax? GetLeftIdentifier(ExpressionOrPatternSyntax expression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return expression switch
            {
                IdentifierNameSyntax identifier when IsEnumerableType(identifier, semanticModel, cancellationToken) => identifier,
                MemberAccessExpressionSyntax memberAccess when IsEnumerableType(memberAccess, semanticModel, cancellationToken) => memberAccess,
                MemberAccessExpressionSyntax memberAccess => GetLeftIdentifier(memberAccess.Expression, semanticModel, cancellationToken),
                ConditionalAccessExpressionSyntax conditionalAccess when IsEnumerableType(conditionalAccess, semanticModel, cancellationToken) => conditionalAccess,
                ConditionalAccessExpressionSyntax conditionalAccess => GetLeftIdentifier(conditionalAccess.Expression, semanticModel, cancellationToken),
                IsPatternExpressionSyntax isPatternExpression => GetLeftIdentifier(isPatternExpression.Expression, semanticModel, cancellationToken),
                BinaryExpressionSyntax binaryExpression => GetLeftIdentifier(binaryExpression.Left, semanticModel, cancellationToken),
                _ => null
            };
        }

        /// <summary>
        /// Verifies that the left operand is the null test the logical operator needs before
        /// extracting its expression; otherwise it returns null without walking the tree.
        /// </summary>
        private static ExpressionSyntax? FindLeftIdentifier(BinaryExpressionSyntax binaryExpression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            Func<BinaryExpressionSyntax, bool> check = GetEqualCheckFunc(binaryExpression.Kind());
            return !check(binaryExpression) ? null : GetLeftIdentifier(binaryExpression, semanticModel, cancellationToken);
        }

        /// <summary>
        /// || needs a positive test (== null or is null) and &amp;&amp; a negative one (!= null or
        /// is not null). Any other kind gets a function that always returns false, which makes
        /// FindCheckingIdentifier return null.
        /// </summary>
        private static Func<BinaryExpressionSyntax, bool> GetEqualCheckFunc(SyntaxKind kind)
        {
            return kind switch
            {
                SyntaxKind.LogicalOrExpression => (BinaryExpressionSyntax binary) => CheckEqualExpression(binary, SyntaxKind.EqualsExpression, positive: true),
                SyntaxKind.LogicalAndExpression => (BinaryExpressionSyntax binary) => CheckEqualExpression(binary, SyntaxKind.NotEqualsExpression, positive: false),
                _ => (BinaryExpressionSyntax _) => false
            };
        }

        private static bool CheckEqualExpression(BinaryExpressionSyntax? binary, SyntaxKind equalKind, bool positive)
        {
            // Only the order value == null or value != null is recognised; null == value falls
            // through to the pattern check, which then fails.
            if (binary?.Left is BinaryExpressionSyntax leftBinary && leftBinary.IsKind(equalKind) && leftBinary.Right.IsKind(SyntaxKind.NullLiteralExpression))
            {
                return true;
            }

            return IsNullPatternExpression(binary?.Left, positive);
        }

        private static bool IsNullPatternExpression(ExpressionSyntax? expression, bool positive)
        {
            if (expression is not IsPatternExpressionSyntax isPatternExpressionSyntax)
            {
                return false;
            }

            if (positive)
            {
                return IsNullConstantPattern(isPatternExpressionSyntax.Pattern);
            }

            // For the negative case, only is not null passes; is { } or any other pattern returns
            // false.
            if (isPatternExpressionSyntax.Pattern is not UnaryPatternSyntax unaryPattern || !unaryPattern.OperatorToken.IsKind(SyntaxKind.NotKeyword))
            {
                return false;
            }

            return IsNullConstantPattern(unaryPattern.Pattern);
        }

        private static bool IsNullConstantPattern(PatternSyntax pattern)
        {
            return pattern is ConstantPatternSyntax constantPattern && constantPattern.Expression.IsKind(SyntaxKind.NullLiteralExpression);
        }
    }
}
