/*
 * Builds a source operation for StartsWith, EndsWith, Equals and IsNullOrWhiteSpace calls in a
 * predicate lambda. Create reads the call's arguments, then CreateSourceOperation looks up the
 * called method in the table and picks the plain or negated operation depending on whether the
 * call sits under a logical not. The Equals and IsNullOrWhiteSpace cases pass through extra checks
 * that can reject the call. A rejected or unknown call yields null; otherwise the operation is
 * wrapped with the call's selector body.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using System.Collections.Generic;
using System.Linq;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories
{
    public class InvocationOperationFactory : AbstractInvocationOperationFactory
    {
        private readonly IPredicateOperationsBuilderHelper _helper;

        public InvocationOperationFactory(IPredicateOperationsBuilderHelper helper) => _helper = helper;

        /// <summary>
        /// The dictionary is rebuilt on each access, and lookup by called method name is
        /// case-sensitive, so any other name yields no operation.
        /// </summary>
        protected override Dictionary<string, ExpressionOperationType> AnalyzingLambdaMethods =>
            new Dictionary<string, ExpressionOperationType>
            {
                { "StartsWith", ExpressionOperationType.StartsWith },
                { "EndsWith", ExpressionOperationType.EndsWith },
                { "Equals", ExpressionOperationType.Equals },
                { "IsNullOrWhiteSpace", ExpressionOperationType.IsNullOrWhiteSpace }
            };

        public override OperationPropertyModel Create(InvocationExpressionSyntax invocation)
        {
            var operationArguments = PredicateBuilderOperationArguments.Create(invocation);
            if (operationArguments == null)
            {
                return null;
            }

            var operation = CreateSourceOperation(invocation, operationArguments);
            return operation is null 
                ? null 
                : new OperationPropertyModel(operationArguments.SelectorBody, operation);
        }

        private BaseSourceExpressionOperation CreateSourceOperation(InvocationExpressionSyntax invocation, PredicateBuilderOperationArguments operationArguments)
        {
            if (operationArguments == null
                || operationArguments.IsEmpty()
                || !AnalyzingLambdaMethods.TryGetValue(invocation.GetCalledMethod(), out var expressionOperationType))
            {
                return null;
            }
            
            // A logical not around the call selects the Not variant of whichever operation is
            // built.
            var haveLogicalNot = invocation.HasLogicalNotExpression();

            // StartsWith and EndsWith use the argument value directly, while the Equals and
            // IsNullOrWhiteSpace cases can still return null.
            return expressionOperationType switch
            {
                ExpressionOperationType.StartsWith => haveLogicalNot
                        ? new NotStartsWithSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName)
                        : new StartsWithSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName),
                ExpressionOperationType.EndsWith => haveLogicalNot
                    ? new NotEndsWithSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName)
                    : new EndsWithSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName),
                ExpressionOperationType.Equals => CreateEqualOperation(invocation, operationArguments, haveLogicalNot),
                ExpressionOperationType.IsNullOrWhiteSpace => CreateIsNullOrWhiteSpaceOperation(invocation, operationArguments, haveLogicalNot),
                _ => null
            };
        }
        
        private static BaseSourceExpressionOperation CreateEqualOperation(InvocationExpressionSyntax invocation, PredicateBuilderOperationArguments operationArguments, bool isLogicalNot)
        {
            // Only the one-argument form is accepted, so a two-argument call such as a static
            // Equals(a, b) is rejected.
            if (invocation.ArgumentList.Arguments.Count != 1)
            {
                return null;
            }
            
            // The call is also rejected when the compared value refers to the lambda parameter:
            // with parameter x, a Value of x.Other contains "x." and gives null.
            if (string.IsNullOrEmpty(operationArguments.LambdaArgumentName) || operationArguments.Value.Contains($"{operationArguments.LambdaArgumentName}."))
            {
                return null;
            }

            return isLogicalNot
                ? new NotEqualsSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName)
                : new EqualsSourceExpressionOperation(operationArguments.Value, operationArguments.LambdaArgumentName);
        }
        
        private BaseSourceExpressionOperation CreateIsNullOrWhiteSpaceOperation(InvocationExpressionSyntax invocation, PredicateBuilderOperationArguments operationArguments, bool isLogicalNot)
        {
            // The first argument must be an expression the helper reports as string. The resulting
            // operation keeps only the lambda argument name, not the argument value.
            var argument = invocation?.ArgumentList.Arguments.FirstOrDefault()?.Expression;
            
            if (argument == null || !_helper.IsEqualsOfType<string>(argument))
            {
                return null;
            }

            return isLogicalNot
                ? new IsNotNullOrWhiteSpaceSourceExpressionOperation(operationArguments.LambdaArgumentName)
                : new IsNullOrWhiteSpaceSourceExpressionOperation(operationArguments.LambdaArgumentName);
        }
    }
}
