/*
 * Matches attributes by their written name and collects the matching attributes placed on methods
 * of a class. Subclasses list the accepted names and may add a further check in
 * IsDesiredNodeInternal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Abstractions.Parsers
{
    public abstract class CommonAttributesParser : ISyntaxNodesParser, ICommonParser<AttributeSyntax>
    {
        protected abstract IEnumerable<string> AttributeNames { get; }

        protected abstract IEnumerable<string> AttributeArgumentNames { get; }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel? semanticModel = default,
            CancellationToken cancellationToken = default)
        {
            // The name is compared as written, so [Foo], [FooAttribute] and [Ns.Foo] match only if
            // that exact form is listed.
            if (node is not AttributeSyntax attribute ||
                !AttributeNames.Contains(attribute.Name.ToString()))
                return false;

            return IsDesiredNodeInternal(attribute, semanticModel, cancellationToken);
        }

        public virtual bool IsDesiredNodeInternal(AttributeSyntax node, SemanticModel? semanticModel,
            CancellationToken cancellationToken) => true;

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            if (node is not ClassDeclarationSyntax classDeclaration) return Array.Empty<SyntaxNode>();

            // Walks all descendant methods, including those of nested types; IsDesiredNode is
            // called here without a semantic model, so IsDesiredNodeInternal receives null on this
            // path.
            return from method in classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>()
                from attribute in method.AttributeLists.SelectMany(a => a.Attributes)
                where IsDesiredNode(attribute)
                select attribute;
        }
    }
}
