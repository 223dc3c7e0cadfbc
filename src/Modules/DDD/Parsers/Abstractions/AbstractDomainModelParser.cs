using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions
{
    /// <summary>
    /// Возвращает множество "узлов", которые были найдены в <see cref="SyntaxNode"/> и проверяет,
    /// подходят ли они к условиям выборки
    /// </summary>
    public abstract class AbstractDomainModelParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Имена доменных моделей, для наследников которых возвращаются элементы
        /// </summary>
        protected virtual IEnumerable<string> ExpectedBaseDomainModelTypesNames => new[]
        {
            "INorradorDomainModel",
            "INorradorValueObject"
        };

        /// <inheritdoc />
        public virtual IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // By default no nodes are yielded; derived parsers match through IsDesiredNode.
            return Enumerable.Empty<SyntaxNode>();
        }

        /// <summary>
        /// Может ли быть доменная модель проанализирована
        /// </summary>
        protected abstract bool IsDesiredDomainModel(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken);

        /// <inheritdoc />
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The nearest enclosing type declaration decides, so a member of a nested type is
            // judged by that nested type.
            var parentType = node.FindFirstParent<TypeDeclarationSyntax>(int.MaxValue);
            // Interfaces are skipped even when they derive from a domain-model interface.
            if (parentType == null || parentType is InterfaceDeclarationSyntax)
                return false;

            // The inheritance check runs first, so IsDesiredDomainModel is called only for types
            // derived from one of the expected names.
            return parentType.IsInheritedFrom(ExpectedBaseDomainModelTypesNames,
                semanticModel,
                cancellationToken) &&
                IsDesiredDomainModel(node, semanticModel, cancellationToken);
        }
    }
}
