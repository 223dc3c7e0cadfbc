/*
 * Splits a syntax node inside a single-parameter lambda into two texts: the selector that goes
 * through the lambda parameter, and the value it is compared with or passed. Create dispatches on
 * binary expressions, member accesses and invocations. Every path finds the enclosing lambda's
 * parameter name and ends in one factory that returns null without it, so each instance has that
 * name. Shapes that cannot be split also give null.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder
{
    public class PredicateBuilderOperationArguments
    {
        private PredicateBuilderOperationArguments(string selectorBody, string value, string lambdaArgumentName,
            bool isSelectorOnRight)
        {
            SelectorBody = selectorBody;
            Value = value;
            LambdaArgumentName = lambdaArgumentName;
            IsSelectorOnRight = isSelectorOnRight;
        }

        /// <summary>
        /// Member access through the lambda parameter, such as "x.Age" in "x.Age &gt; 18".
        /// </summary>
        public string SelectorBody { get; }

        public string Value { get; }

        public string LambdaArgumentName { get; }

        /// <summary>
        /// True only for value-first binary expressions such as "18 &lt; x.Age".
        /// </summary>
        public bool IsSelectorOnRight { get; }

        /// <summary>
        /// A lone member access always counts as empty, because its Value is an empty string.
        /// </summary>
        public bool IsEmpty() => string.IsNullOrWhiteSpace(SelectorBody) || string.IsNullOrWhiteSpace(Value);

        /// <summary>
        /// Ordinal match on the keyword text alone, so "Null" or "default" are not treated as null.
        /// </summary>
        public bool ValueIsNull() => Value.Equals("null", System.StringComparison.Ordinal);

        public static PredicateBuilderOperationArguments Create(SyntaxNode node)
        {
            // A null node fits no type pattern and falls to the discard.
            return node switch
            {
                BinaryExpressionSyntax binaryExpression => Create(binaryExpression),
                MemberAccessExpressionSyntax memberAccessExpression => Create(memberAccessExpression),
                InvocationExpressionSyntax invocation => Create(invocation),
                _ => null
            };
        }

        /// <summary>
        /// A parenthesized lambda such as "(x) =&gt; ..." is not a SimpleLambdaExpressionSyntax, so
        /// nodes under it get no name and no arguments are built.
        /// </summary>
        private static string GetLambdaParameter(SyntaxNode node) => node.FindFirstParent<SimpleLambdaExpressionSyntax>()?.Parameter.Identifier.ValueText;
        
        private static PredicateBuilderOperationArguments Create(MemberAccessExpressionSyntax access)
            => Create(access.ToString(), string.Empty, GetLambdaParameter(access));

        private static PredicateBuilderOperationArguments Create(BinaryExpressionSyntax binary)
        {
            // The left side is tried first: "x.A == y.B" keeps "x.A" as the selector, while "x.A
            // == x.B" fails both checks and gives null.
            if (binary.Left is MemberAccessExpressionSyntax leftSelector && NotContainLambdaArgument(binary.Right))
                return Create(leftSelector.ToString(), binary.Right.ToString(), GetLambdaParameter(binary));
            if (binary.Right is MemberAccessExpressionSyntax rightSelector && NotContainLambdaArgument(binary.Left))
                return Create(rightSelector.ToString(), binary.Left.ToString(), GetLambdaParameter(binary), true);

            return null;
        }

        private static bool NotContainLambdaArgument(SyntaxNode expression)
        {
            if (expression is ParenthesizedExpressionSyntax parenthesizedExpressionSyntax)
            {
                expression = parenthesizedExpressionSyntax.Expression;
            }

            // A textual check on space-separated pieces; for parameter x, "x.Id" matches but "x
            // .Id" does not, and neither does a bare "x" or "ox.Id".
            var expressionParts = expression.ToString().Split(' ');
            var lambdaParameter = GetLambdaParameter(expression);

            // With no enclosing lambda there is nothing to find, so the expression counts as free
            // of the parameter.
            return string.IsNullOrEmpty(lambdaParameter) || !expressionParts.Any(x => ContainsLambdaArgument(x, lambdaParameter));
        }

        /// <summary>
        /// True when the text accesses a member of the lambda parameter, as "x." not preceded by
        /// another identifier character.
        /// </summary>
        private static bool ContainsLambdaArgument(string text, string lambdaParameter) =>
            Regex.IsMatch(text, $@"(?<!\w){Regex.Escape(lambdaParameter)}\.");

        private static PredicateBuilderOperationArguments Create(InvocationExpressionSyntax invocation)
        {
            // Only the first argument is read; a call with no arguments gives null.
            var argument = invocation?.ArgumentList.Arguments.FirstOrDefault()?.ToString();
            var argumentLambdaParameter = GetLambdaParameter(invocation);
            if (string.IsNullOrEmpty(argumentLambdaParameter) || string.IsNullOrEmpty(argument))
            {
                return null;
            }

            var expression = invocation.Expression.ToString();
            // When both the receiver and the argument use the parameter, as in
            // "x.Name.Contains(x.Code)", neither side can be the value.
            if (ContainsLambdaArgument(expression, argumentLambdaParameter) &&
                ContainsLambdaArgument(argument, argumentLambdaParameter))
            {
                return null;
            }

            // Cuts the receiver before the called method, for example "x.Name.StartsWith" gives
            // "x.Name"; a call without a receiver, such as "IsOk(t)", has no selector to map.
            var methodIndex = expression.IndexOf("." + invocation.GetCalledMethod(), System.StringComparison.Ordinal);
            if (methodIndex < 0)
            {
                return null;
            }

            var selectorBody = expression.Substring(0, methodIndex);
            // When the argument uses the parameter, the roles swap: "ids.Contains(x.Id)" gives
            // selector "x.Id" and value "ids", while "x.Name.StartsWith(p)" gives selector
            // "x.Name" and value "p". IsSelectorOnRight stays false in both cases.
            return ContainsLambdaArgument(argument, argumentLambdaParameter)
                ? Create(argument, selectorBody, argumentLambdaParameter)
                : Create(selectorBody, argument, argumentLambdaParameter);
        }

        private static PredicateBuilderOperationArguments Create(string selectorBody, string value,
            string lambdaArgumentName, bool isSelectorOnRight = false)
            => string.IsNullOrEmpty(lambdaArgumentName) ? null : new PredicateBuilderOperationArguments(selectorBody, value, lambdaArgumentName, isSelectorOnRight);
    }
}
