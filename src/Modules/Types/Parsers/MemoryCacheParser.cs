/*
 * Flags constructor parameters whose type is named IMemoryCache, except in a class named
 * NorradorMemoryCache. IsDesiredNode first checks the parameter's type name. It then looks for an
 * enclosing constructor within three levels above the parameter, so a parameter with no
 * constructor in that range is not flagged. Last, it climbs without a limit to the nearest class
 * and excludes the parameter if that class has the exempt name. GetNodes yields nothing, so
 * matching rests on IsDesiredNode alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers
{
    public class MemoryCacheParser : ISyntaxNodesParser
    {
        private const string MemoryCacheInterfaceName = "IMemoryCache";
        private const string NorradorMemoryCacheClassName = "NorradorMemoryCache";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not ParameterSyntax parameterSyntax || !parameterSyntax.HasTypeName(MemoryCacheInterfaceName, false))
                return false;

            // A null result here means no constructor was found within the limit, and the
            // parameter is not flagged.
            var constructorDeclaration = parameterSyntax.FindFirstParent<ConstructorDeclarationSyntax>(3);

            return constructorDeclaration != null && !IsInNorradorMemoryCache(constructorDeclaration);
        }

        /// <summary>
        /// Climbs without a limit to the nearest enclosing class, which lets NorradorMemoryCache
        /// itself take an IMemoryCache.
        /// </summary>
        private static bool IsInNorradorMemoryCache(SyntaxNode node)
        {
            var classDeclaration = node.FindFirstParent<ClassDeclarationSyntax>(int.MaxValue);

            // The class name must match exactly, with ordinal, case-sensitive comparison.
            return classDeclaration != null &&
                   classDeclaration.GetNodeName().Equals(NorradorMemoryCacheClassName, StringComparison.Ordinal);
        }
    }
}
