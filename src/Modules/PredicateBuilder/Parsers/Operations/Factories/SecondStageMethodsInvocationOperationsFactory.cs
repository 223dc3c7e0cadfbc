/*
 * Turns a two-argument call, a member-selecting lambda followed by a compared value, into one
 * source-expression operation keyed by the selector text. AnalyzingLambdaMethods maps BeEqualTo to
 * an equality kind. Create tests the value in a fixed order: null literal, then SetActualFor,
 * SetActual and finally the identifier condition. It returns null when none applies.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories
{
    public class SecondStageMethodsInvocationOperationsFactory : AbstractInvocationOperationFactory
    {
        private readonly IPredicateOperationsBuilderHelper _helper;

        public SecondStageMethodsInvocationOperationsFactory(IPredicateOperationsBuilderHelper helper) =>
            _helper = helper;

        protected override Dictionary<string, ExpressionOperationType> AnalyzingLambdaMethods =>
            new Dictionary<string, ExpressionOperationType>
            {
                { "BeEqualTo", ExpressionOperationType.Equals }
            };

        public override OperationPropertyModel? Create(InvocationExpressionSyntax invocation)
        {
            // TryGetNodes rejects argument shapes that do not fit, so both nodes are non-null past
            // this check.
            if (!IsSupportedInvocation(invocation)
                || !TryGetNodes(invocation, out var left, out var right))
            {
                return null;
            }

            var operationArguments = PredicateBuilderOperationArguments.Create(left!);
            // The null-conditional turns missing arguments into an empty check, so this one test
            // covers both null arguments and an empty selector.
            if (string.IsNullOrEmpty(operationArguments?.SelectorBody))
            {
                return null;
            }

            // A null literal as the second argument becomes BeNull, as in BeEqualTo(x => x.Name,
            // null).
            if (right!.IsKind(SyntaxKind.NullLiteralExpression))
            {
                return new OperationPropertyModel(operationArguments.SelectorBody,
                    new BeNullSourceExpressionOperation(operationArguments.LambdaArgumentName));
            }

            if (_helper.IsSetActualForCondition(left, right))
            {
                return new OperationPropertyModel(operationArguments.SelectorBody,
                    new SetActualForSourceExpressionOperation(operationArguments.LambdaArgumentName));
            }

            if (_helper.IsSetActualCondition(left, right))
            {
                return new OperationPropertyModel(operationArguments.SelectorBody,
                    new SetActualSourceExpressionOperation());
            }

            // Past the special cases, only an identifier selector is rewritten; plain equality on
            // any other member gives null.
            if (!_helper.IsWithIdentifierCondition(left))
            {
                return null;
            }

            // The value is taken as source text, so WithIdentifierSourceExpressionOperation
            // receives the argument exactly as written.
            var value = right.ToString();
            return string.IsNullOrEmpty(value)
                ? null
                : new OperationPropertyModel(operationArguments.SelectorBody,
                    new WithIdentifierSourceExpressionOperation(value));
        }

        private static bool TryGetNodes(InvocationExpressionSyntax invocation, out SyntaxNode? left,
            out SyntaxNode? right)
        {
            left = null;
            right = null;
            if (invocation.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            var leftArgument = invocation.ArgumentList.Arguments.First().Expression;
            // Only a single-parameter lambda whose body is a member access passes; block bodies
            // and parenthesized-parameter lambdas are rejected here.
            if (leftArgument is not SimpleLambdaExpressionSyntax { ExpressionBody: MemberAccessExpressionSyntax })
            {
                return false;
            }

            // Left is the lambda body rather than the lambda, so the helpers inspect the member
            // access itself.
            left = ((SimpleLambdaExpressionSyntax)leftArgument).ExpressionBody;
            right = invocation.ArgumentList.Arguments.Skip(1).First().Expression;
            return true;
        }
    }
}
