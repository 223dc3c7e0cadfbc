/*
 * Base for parsers that report a domain model which is missing a named initialization method, such
 * as Create or Restore. Derived classes supply only MethodName. IsDesiredDomainModel runs after
 * the base class has confirmed that the node lies in a type that inherits an expected domain model
 * interface.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions
{
    /// <summary>
    /// Провряет существование метода инициализации доменной модели 
    /// </summary>
    public abstract class AbstractDomainModelInitializationMethodExistsParser : AbstractDomainModelParser
    {
        /// <summary>
        /// Имя метода, который проверяется парсером на существование
        /// </summary>
        protected abstract string MethodName { get; }

        /// <inheritdoc />
        protected override bool IsDesiredDomainModel(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Constructors marked neither protected nor private count as open, including public,
            // internal and unmarked ones. DescendantNodes also reaches nested types, so a nested
            // type's constructor counts too.
            var constructor = node.DescendantNodes()
                .OfType<ConstructorDeclarationSyntax>()
                .FirstOrDefault(x => !x.HasAnyModifiers(SyntaxKind.ProtectedKeyword, SyntaxKind.PrivateKeyword));

            // A model whose constructors are all private or protected, or which has none, needs no
            // initialization method and is not reported.
            if (constructor == null)
                return false;

            // Properties are gathered from all descendants, nested types included.
            var properties = node.DescendantNodes()
                 .OfType<PropertyDeclarationSyntax>();

            // A model with no properties has nothing to initialize, so it is skipped.
            if (!properties.Any())
                return false;

            // Every method declared anywhere under the node is considered, including methods of
            // nested types.
            var methodsInModel = node.DescendantNodes()
                .OfType<MethodDeclarationSyntax>();

            // The name comparison is ordinal and case-sensitive. Example: with MethodName
            // "Create", a class with `public Order(int id)`, a property Id and a method `create`
            // is still reported.
            return !methodsInModel.Any(x => x.Identifier.ValueText.Equals(MethodName, StringComparison.Ordinal));
        }
    }
}
