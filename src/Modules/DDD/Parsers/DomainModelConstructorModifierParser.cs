/*
 * Reports domain model constructors that are neither private nor protected. It narrows the base's
 * interface list to INorradorDomainModel only, so value objects are exempt. Matching happens only
 * through IsDesiredNode on constructor nodes passed in, because GetNodes collects nothing.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет конструкторы внутри моделей без модификаторов private/protected
    /// </summary>
    public class DomainModelConstructorModifierParser : AbstractDomainModelParser
    {
        /// <inheritdoc />
        protected override IEnumerable<string> ExpectedBaseDomainModelTypesNames => new[]
        {
            "INorradorDomainModel"
        };

        /// <inheritdoc />
        public override IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Empty on purpose for this parser: it finds no nodes of its own.
            return Enumerable.Empty<SyntaxNode>();
        }

        /// <inheritdoc />
        protected override bool IsDesiredDomainModel(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The base class has already checked the enclosing type before this runs.
            return IsNonPrivateOrProtectedConstructor(node);
        }

        /// <summary>
        /// True for a constructor that carries neither the private nor the protected modifier.
        /// </summary>
        private static bool IsNonPrivateOrProtectedConstructor(SyntaxNode node)
        {
            // Type declarations and other nodes fail here, so only constructors can be reported.
            if (!(node is ConstructorDeclarationSyntax constructorDeclaration))
                return false;

            // Either modifier alone is enough to exempt a constructor, so `private protected` and
            // `protected internal` are both exempt.
            var modifiers = new List<SyntaxKind>
            {
                SyntaxKind.PrivateKeyword,
                SyntaxKind.ProtectedKeyword
            };


            // Examples: `public Order()` and `internal Order()` are reported, and `Order()` with
            // no modifiers is reported too. `protected Order()` is not.
            return !constructorDeclaration.HasAnyModifiers(modifiers.ToArray());
        }
    }
}
