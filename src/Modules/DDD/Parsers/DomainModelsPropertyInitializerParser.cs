/*
 * Reports domain model properties that have a private setter but that no method of the declaring
 * type ever changes. For each candidate, every expression in every method is scanned for an
 * assignment, increment or decrement, or a List-type call, whose target text equals the property's
 * name. The property is reported only if no such expression is found.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет свойства доменной модели (c доступными только для чтения/декларируемые)
    ///  без методов инициализации
    /// </summary>
    public partial class DomainModelsPropertyInitializerParser : AbstractDomainModelMemberParser<PropertyDeclarationSyntax>
    {
        /// <summary>
        /// Name checked with IsGenericTypeOf on the property's type; when it matches, method calls
        /// on the property also count as changes.
        /// </summary>
        private const string ListTypeName = "List";

        /// <inheritdoc />
        protected override bool IsDesiredDomainModelMember(PropertyDeclarationSyntax member, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The type is resolved once here and reused for every expression in every method that
            // is scanned.
            var typeSymbol = semanticModel.GetTypeInfo(member.Type).Type;
            // A property with a private setter is reported when no method returned by GetMethods
            // changes it, so nothing outside the constructor can set it.
            return HasPrivateSetAccessor(member) &&
                   !GetMethods(member).Any(x => IsInitializeProperty(x, member, typeSymbol));
        }

        /// <summary>
        /// The methods of the type that declares the property; constructors are not among them.
        /// </summary>
        private static IEnumerable<MethodDeclarationSyntax> GetMethods(PropertyDeclarationSyntax property) =>
            property.FindFirstParent<TypeDeclarationSyntax>()?.Members.OfType<MethodDeclarationSyntax>() ??
            Enumerable.Empty<MethodDeclarationSyntax>();

        /// <summary>
        /// True if any expression inside the method, including those in lambdas and local
        /// functions, changes the property.
        /// </summary>
        private static bool IsInitializeProperty(SyntaxNode method, PropertyDeclarationSyntax property, ITypeSymbol typeSymbol)
        {
            // Any() stops at the first match, so a method is scanned only up to its first change.
            return method
                .DescendantNodes()
                .OfType<ExpressionSyntax>()
                .Select(x => GetChangingExpression(x, property.Identifier.ValueText, typeSymbol))
                .Any(expression => expression != null);
        }

        /// <summary>
        /// Returns the changed target when the expression changes a target named like the property,
        /// otherwise null.
        /// </summary>
        private static ExpressionSyntax GetChangingExpression(ExpressionSyntax expression, string identifierName, ITypeSymbol typeSymbol)
        {
            // Compound assignments such as `+=` are AssignmentExpressionSyntax, so they count
            // alongside `=`. An invocation counts only when the property's type is a generic of
            // List, using the expression that GetInvocationIdentifier returns.
            var left = expression switch
            {
                AssignmentExpressionSyntax assignment => assignment.Left,
                InvocationExpressionSyntax invocation when
                                    typeSymbol.IsGenericTypeOf(ListTypeName) => invocation.GetInvocationIdentifier(),
                PrefixUnaryExpressionSyntax unary when IsExpectedUnary(unary) => unary.Operand,
                PostfixUnaryExpressionSyntax unary when IsExpectedUnary(unary) => unary.Operand,
                _ => null,
            };

            // The match uses the source text with ordinal case. Example: for property Count,
            // `Count = 1` matches, while `this.Count = 1` yields the text this.Count and does not.
            return left != null && left.ToString().Equals(identifierName, StringComparison.Ordinal) ? 
                left : 
                null;
        }

        /// <summary>
        /// Only `++` and `--`, in either position, count as changes; unary `-` and `!` only read
        /// their operand.
        /// </summary>
        private static bool IsExpectedUnary(SyntaxNode unary) =>
            unary.IsKind(SyntaxKind.PreIncrementExpression) ||
            unary.IsKind(SyntaxKind.PostIncrementExpression) ||
            unary.IsKind(SyntaxKind.PreDecrementExpression) ||
            unary.IsKind(SyntaxKind.PostDecrementExpression);


        /// <summary>
        /// True only when the property has a set accessor carrying the private modifier.
        /// </summary>
        private static bool HasPrivateSetAccessor(BasePropertyDeclarationSyntax property)
        {
            // Expression-bodied properties have no accessor list and init-only properties have no
            // set accessor, so neither is ever reported.
            return property.AccessorList != null &&
                property.AccessorList
                .Accessors.Any(accessor => accessor.IsKind(SyntaxKind.SetAccessorDeclaration) && accessor.Modifiers.Any(SyntaxKind.PrivateKeyword));
        }
    }
}
