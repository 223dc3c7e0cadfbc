/*
 * Maps one comparison or boolean member access inside a predicate lambda to a source-expression
 * operation. The operation is paired with the selector text in an OperationPropertyModel. Create
 * classifies a binary expression by its operator, normalized by GetBinaryKind when the selector
 * sits on the right, and uses helper checks to pick special equality forms. CreateBooleanOperation
 * handles a bare boolean member access and chooses a HasValue form or a true/false form, each
 * possibly negated. Both methods return null for input they do not recognize.
 */
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Models;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories
{
    public class LogicalOperationFactory
    {
        /// <summary>
        /// Holds the condition checks both methods branch on; the factory keeps no other state.
        /// </summary>
        private readonly IPredicateOperationsBuilderHelper _helper;

        public LogicalOperationFactory(IPredicateOperationsBuilderHelper helper) => _helper = helper;

        public OperationPropertyModel? Create(BinaryExpressionSyntax binary,
            PredicateBuilderOperationArguments operationArguments)
        {
            // The kind is normalized first, so the switch below always reads as if the selector
            // were on the left.
            var kind = GetBinaryKind(binary, operationArguments);

            // Arms are tried top to bottom. For ==, a null value wins over the identifier check,
            // which wins over SetActualFor and then SetActual, with plain equality last. For !=,
            // only the null case is split off. Any other operator, such as && or ||, yields null.
            BaseSourceExpressionOperation? expression = kind switch
            {
                SyntaxKind.LessThanExpression => new LessThanSourceExpressionOperation(operationArguments.Value,
                    operationArguments.LambdaArgumentName),
                SyntaxKind.LessThanOrEqualExpression => new LessThanOrEqualsSourceExpressionOperation(
                    operationArguments.Value, operationArguments.LambdaArgumentName),
                SyntaxKind.GreaterThanExpression => new GreaterThanSourceExpressionOperation(operationArguments.Value,
                    operationArguments.LambdaArgumentName),
                SyntaxKind.GreaterThanOrEqualExpression => new GreaterThanOrEqualsSourceExpressionOperation(
                    operationArguments.Value, operationArguments.LambdaArgumentName),

                SyntaxKind.EqualsExpression when operationArguments.ValueIsNull() =>
                    new BeNullSourceExpressionOperation(operationArguments.LambdaArgumentName),
                SyntaxKind.EqualsExpression when _helper.IsWithIdentifierCondition(binary.Left) =>
                    new WithIdentifierSourceExpressionOperation(operationArguments.Value),
                SyntaxKind.EqualsExpression when _helper.IsSetActualForCondition(binary.Left, binary.Right) =>
                    new SetActualForSourceExpressionOperation(operationArguments.LambdaArgumentName),
                SyntaxKind.EqualsExpression when _helper.IsSetActualCondition(binary.Left, binary.Right) =>
                    new SetActualSourceExpressionOperation(),
                SyntaxKind.EqualsExpression =>
                    new EqualsSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName),

                SyntaxKind.NotEqualsExpression when operationArguments.ValueIsNull() =>
                    new NotBeNullSourceExpressionOperation(operationArguments.LambdaArgumentName),
                SyntaxKind.NotEqualsExpression => new NotEqualsSourceExpressionOperation(operationArguments.Value,
                    operationArguments.LambdaArgumentName),
                _ => null
            };

            // The model keys the operation by SelectorBody, the selector text carried in the
            // arguments.
            return expression == null
                ? null
                : new OperationPropertyModel(operationArguments.SelectorBody, expression);
        }

        public OperationPropertyModel? CreateBooleanOperation(MemberAccessExpressionSyntax memberAccess)
        {
            // Only member accesses that the helper confirms are of type bool go on; anything else
            // gives null.
            if (!_helper.IsEqualsOfType<bool>(memberAccess))
            {
                return null;
            }

            var operationArguments = PredicateBuilderOperationArguments.Create(memberAccess);
            if (operationArguments == null)
            {
                return null;
            }

            // Two tests choose one of four operations. A Nullable HasValue access gives
            // HasValueFor, or NotHasValueFor under logical not. Any other bool member gives
            // BeTrue, or BeFalse under logical not, so !x.Flag maps to BeFalse.
            BaseSourceExpressionOperation expression = _helper.IsNullableHasValueAccess(memberAccess)
                ? memberAccess.HasLogicalNotExpression()
                    ? new NotHasValueForSourceExpressionOperation(operationArguments.LambdaArgumentName)
                    : new HasValueForSourceExpressionOperation(operationArguments.LambdaArgumentName)
                : memberAccess.HasLogicalNotExpression()
                    ? new BeFalseSourceExpressionOperation(operationArguments.LambdaArgumentName)
                    : new BeTrueSourceExpressionOperation(operationArguments.LambdaArgumentName);

            return new OperationPropertyModel(operationArguments.SelectorBody, expression);
        }

        private SyntaxKind GetBinaryKind(CSharpSyntaxNode binary,
            PredicateBuilderOperationArguments operationArguments)
        {
            var kind = binary.Kind();
            // Without a right-hand selector, the operator already reads from the selector's side.
            if (!operationArguments.IsSelectorOnRight)
            {
                return kind;
            }

            // Only ordering operators are mirrored. 5 < x.Age means x.Age > 5, so LessThan becomes
            // GreaterThan; == and != are symmetric and pass through unchanged.
            return kind switch
            {
                SyntaxKind.LessThanExpression => SyntaxKind.GreaterThanExpression,
                SyntaxKind.LessThanOrEqualExpression => SyntaxKind.GreaterThanOrEqualExpression,
                SyntaxKind.GreaterThanExpression => SyntaxKind.LessThanExpression,
                SyntaxKind.GreaterThanOrEqualExpression => SyntaxKind.LessThanOrEqualExpression,
                _ => kind
            };
        }
    }
}
