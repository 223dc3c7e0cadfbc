/*
 * Decides which `==` and `!=` expressions get the is-pattern diagnostic: comparisons with a null
 * literal on the right, or an enum value against a constant enum member. Binaries outside any type
 * declaration and inside classes derived from AutoMapper.Profile are skipped. IsEnum backs both
 * operand tests, with a stricter const-field mode for the right side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.EqualsExpressions.Parsers
{
    public partial class NullEqualityExpressionsParser : ISyntaxNodesParser
    {
        private const string AutoMapperFullName = "AutoMapper.Profile";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not BinaryExpressionSyntax binary)
                return false;

            // A binary with no enclosing type declaration, as in top-level statements, is rejected
            // before any semantic work.
            var typeDeclarationSyntax = binary.FindFirstParent<TypeDeclarationSyntax>();
            if (typeDeclarationSyntax is null ||
                typeDeclarationSyntax.IsInheritedFromFullName(AutoMapperFullName, semanticModel, cancellationToken))
                return false;

            // Only the right operand is tested for null, so `null == x` is not reported.
            return IsExpectedExpression(binary, semanticModel, cancellationToken) &&
                   semanticModel.IsNotInExpressionArgument(binary, cancellationToken);
        }

        /// <summary>
        /// A comparison with the null literal on the right, or of an enum value with a constant enum
        /// member; the right operand is what the fix turns into the pattern.
        /// </summary>
        private static bool IsExpectedExpression(BinaryExpressionSyntax binary, SemanticModel semanticModel,
            CancellationToken cancellationToken) =>
            binary.Right.IsKind(SyntaxKind.NullLiteralExpression) ||
            IsEnum(binary.Left, semanticModel, cancellationToken) &&
            IsEnum(binary.Right, semanticModel, cancellationToken, isConstant: true);

        /// <summary>
        /// Enum types have System.Enum as their direct base type, which is what this tests. With
        /// isConstant set, the symbol must also be a const field, as enum members are, so `a == b`
        /// between two enum variables is not matched.
        /// </summary>
        private static bool IsEnum(ExpressionSyntax expression, SemanticModel semanticModel,
            CancellationToken cancellationToken, bool isConstant = false)
        {
            var symbol = semanticModel.GetSymbolInfo(expression, cancellationToken).Symbol;
            var symbolType = symbol?.GetSymbolType();

            if (symbolType?.BaseType is null || !semanticModel.IsType(symbolType.BaseType, typeof(Enum)))
                return false;

            return !isConstant || (symbol is IFieldSymbol field && field.IsConst);
        }
    }
}
