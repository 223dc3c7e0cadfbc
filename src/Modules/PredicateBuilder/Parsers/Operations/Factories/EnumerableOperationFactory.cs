/*
 * Builds a source operation for Contains and Any calls inside a predicate lambda. Create matches
 * the called method name against the table and takes the selector body from the outer call; for
 * Any it descends into the invocation that forms the lambda body. CreateContainsOperation then
 * chooses a contains or contains-in operation by asking the helper, through IsContains and
 * IsContainsIn, whether the types on each side fit. It picks the negated form when either call
 * sits under a logical not, and unmatched or unsupported shapes yield null.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories
{
    public class EnumerableOperationFactory : AbstractInvocationOperationFactory
    {
        private const string PredicateBuilderAndMethodName = "And";
        private const string AnyEnumerableMethodName = "Any";

        private readonly IPredicateOperationsBuilderHelper _helper;

        /// <summary>
        /// The dictionary is rebuilt on each access and its keys are matched case-sensitively. Only
        /// the Any entry changes later behaviour, because the contains kind is chosen from the
        /// syntax, not from this value.
        /// </summary>
        protected override Dictionary<string, ExpressionOperationType> AnalyzingLambdaMethods =>
            new Dictionary<string, ExpressionOperationType>
            {
                { "Contains", ExpressionOperationType.ContainsIn },
                { AnyEnumerableMethodName, ExpressionOperationType.Any }
            };

        public EnumerableOperationFactory(IPredicateOperationsBuilderHelper helper) => _helper = helper;

        public override OperationPropertyModel Create(InvocationExpressionSyntax invocation)
        {
            var calledMethod = invocation.GetCalledMethod();

            if (!AnalyzingLambdaMethods.TryGetValue(calledMethod, out var expressionOperationType))
            {
                return null;
            }

            var operationArguments = PredicateBuilderOperationArguments.Create(invocation);
            if (string.IsNullOrEmpty(operationArguments?.SelectorBody))
            {
                return null;
            }

            // For Any, as in items.Any(i => i.Tags.Contains(value)), the invocation that forms the
            // lambda body is analysed; for a direct Contains call, the call itself is analysed.
            var contains = expressionOperationType == ExpressionOperationType.Any
                ? invocation.GetLambdaArgumentBodyAs<InvocationExpressionSyntax>()
                : invocation;

            // A logical not on either the outer call or the inner call makes the operation
            // negated.
            var negative = contains.HasLogicalNotExpression() || invocation.HasLogicalNotExpression();

            // Arguments are read again from the inner call, while the resulting model is keyed by
            // the outer call's selector body.
            var operation = CreateContainsOperation(contains, PredicateBuilderOperationArguments.Create(contains), expressionOperationType, negative);
            
            return operation != null
                ? new OperationPropertyModel(operationArguments.SelectorBody, operation)
                : null;
        }

        private BaseSourceExpressionOperation CreateContainsOperation(InvocationExpressionSyntax invocation, PredicateBuilderOperationArguments operationArguments,
            ExpressionOperationType type, bool isNegative)
        {
            // Null arguments make the comparison null != false, which is true, so null and empty
            // arguments both return null.
            if (operationArguments?.IsEmpty() != false || invocation == null)
            {
                return null;
            }
            
            // Any uses the inner call's selector body as the operand; other calls use the argument
            // value.
            var linqBody = type == ExpressionOperationType.Any ? operationArguments.SelectorBody : operationArguments.Value;

            // IsContains is tried before IsContainsIn, so a call that satisfies both becomes a
            // contains operation.
            if (IsContains(invocation))
            {
                return isNegative
                    ? new NotContainsSourceExpressionOperation(linqBody, operationArguments.LambdaArgumentName)
                    : new ContainsSourceExpressionOperation(linqBody, operationArguments.LambdaArgumentName);
            }

            if (IsContainsIn(invocation))
            {
                return isNegative
                    ? new NotContainsInSourceExpressionOperation(linqBody, operationArguments.LambdaArgumentName)
                    : new ContainsInSourceExpressionOperation(linqBody, operationArguments.LambdaArgumentName);
            }

            return null;
        }

        private bool IsContains(InvocationExpressionSyntax invocation)
        {
            var invocationMethod = invocation.GetCalledMethod();
            // member is the first member access, other than one named after the called method,
            // whose type the helper reports as string or a collection; firstArg is the call's
            // first argument.
            var member = invocation.FindFirstExpression(expression => FirstMemberAccessIsStringOrEnumerable(expression, invocationMethod));
            var firstArg = invocation?.ArgumentList.Arguments.FirstOrDefault()?.Expression;

            if (member == null || firstArg == null)
            {
                return false;
            }

            // An invocation argument is reduced to the expression it invokes, so that its text can
            // be compared with member.
            if (firstArg is InvocationExpressionSyntax contains)
            {
                firstArg = contains.Expression;
            }

            var memberText = member.ToString();
            var argumentText = firstArg.ToString();
            
            // Identical text on both sides is not treated as a contains check.
            if (memberText.Equals(argumentText))
            {
                return false;
            }

            // The side that starts with the lambda parameter goes to the helper first. With
            // parameter x and member x.Name the order is (member, firstArg); otherwise the
            // arguments are swapped, and that includes the case with no enclosing lambda, where
            // the prefix is a bare dot.
            var lambdaParam = invocation.FindFirstParent<SimpleLambdaExpressionSyntax>(int.MaxValue)?.Parameter.Identifier.ValueText;
            
            return memberText.StartsWith($"{lambdaParam}.", StringComparison.Ordinal)
                ? _helper.IsContainsCompatibleTypes(member, firstArg)
                : _helper.IsContainsCompatibleTypes(firstArg, member);
        }

        private bool IsContainsIn(InvocationExpressionSyntax invocation)
        {
            var calledMethod = invocation.GetCalledMethod();
            // member can be a member access or invocation not named after the called method, or
            // any identifier.
            var member = invocation.FindFirstExpression(expression => GetExpressionIfNameNotEqual(expression, calledMethod) != null);

            // The collection is taken from the invocation that owns the enclosing lambda: its
            // first expression that is not a member access or invocation named Any.
            var collection = invocation
                .FindFirstParent<SimpleLambdaExpressionSyntax>(int.MaxValue)
                ?.FindFirstParent<InvocationExpressionSyntax>(int.MaxValue)
                ?.FindFirstExpression(expression => GetExpressionIfNameNotEqual(expression, AnyEnumerableMethodName) != null);

            // Because && binds tighter than ||, the fallback to this call's own first argument
            // happens when nothing was found or when the found expression is an And invocation.
            // That argument may itself be null.
            if (collection == null || collection is InvocationExpressionSyntax parentInvocation && parentInvocation.IsInvokeMethod(PredicateBuilderAndMethodName))
            {
                collection = invocation?.ArgumentList.Arguments.FirstOrDefault()?.Expression;
            }

            return _helper.IsContainsInCompatibleTypes(collection, member);
        }
        
        private bool FirstMemberAccessIsStringOrEnumerable(ExpressionSyntax expression, string invocationMethod)
        {
            return GetExpressionIfNameNotEqual(expression, invocationMethod) is MemberAccessExpressionSyntax member 
                        && (_helper.IsEqualsOfType<string>(member) || _helper.IsCollection(member));
        }

        /// <summary>
        /// Keeps a member access or invocation whose name differs from name, and any identifier
        /// whatever its text; every other expression gives null.
        /// </summary>
        private static ExpressionSyntax GetExpressionIfNameNotEqual(ExpressionSyntax expression, string name) =>
            expression switch
            {
                MemberAccessExpressionSyntax memberAccess when !memberAccess.Name.Identifier.ValueText.Equals(name) => memberAccess,
                IdentifierNameSyntax identifierName => identifierName,
                InvocationExpressionSyntax invocation when !invocation.IsInvokeMethod(name) => invocation,
                _ => null
            };
    }
}
