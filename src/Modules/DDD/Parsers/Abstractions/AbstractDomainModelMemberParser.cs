/*
 * Base for parsers that select members of a given syntax kind (TMember) inside domain models.
 * GetNodes collects every TMember under the enclosing class and filters each one through
 * IsDesiredNode. IsDesiredNode checks that the member belongs to a Norrador domain model and then
 * defers to the derived IsDesiredDomainModelMember.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions
{
    /// <summary>
    /// Парсер, который ищет элементы, декларированные в DDD-модели
    /// </summary>
    public abstract class AbstractDomainModelMemberParser<TMember> : ISyntaxNodesParser
        where TMember : MemberDeclarationSyntax
    {
        /// <summary>
        /// Может ли <paramref name="member"/> быть проанализирован парсером
        /// </summary>
        protected abstract bool IsDesiredDomainModelMember(TMember member, SemanticModel semanticModel, CancellationToken cancellationToken);

        /// <inheritdoc />
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Looks through the node's parents for a class declaration, passing int.MaxValue as
            // the depth argument.
            var classDeclaration = node.FindFirstParent<ClassDeclarationSyntax>(int.MaxValue);
            // With no class found, the result is an empty sequence rather than null, so callers
            // can always enumerate it.
            if (classDeclaration == null)
                return Enumerable.Empty<SyntaxNode>();

            // Nested classes are walked as well. The Where filter is lazy, so each member is
            // checked only when the caller enumerates the result.
            return classDeclaration
                .DescendantNodes()
                .OfType<TMember>()
                .Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
        }

        /// <inheritdoc />
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Nodes of any other kind are rejected, so arbitrary nodes can be passed in without
            // casting first.
            if (!(node is TMember member))
                return false;

            // Because && short-circuits, the derived member test runs only for members already
            // confirmed to be inside a domain model.
            return member.InNorradorDomainModel(semanticModel, cancellationToken) &&
                IsDesiredDomainModelMember(member, semanticModel, cancellationToken);
        }
    }
}
