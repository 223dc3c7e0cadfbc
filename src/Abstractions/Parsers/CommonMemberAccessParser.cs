/*
 * Finds member accesses whose member name is listed, optionally tied to a named instance, and
 * gathers every such node within a subtree. GetNodes runs IsDesiredNode over the node and all its
 * descendants, and IsDesiredNode passes each candidate through IsDesiredNodeInternal.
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
    public abstract class CommonMemberAccessParser : ISyntaxNodesParser, ICommonParser<MemberAccessExpressionSyntax>
    {
        protected abstract string InstanceName { get; }

        protected abstract IEnumerable<string> MemberNames { get; }

        public virtual bool IsDesiredNodeInternal(MemberAccessExpressionSyntax node, SemanticModel? semanticModel,
            CancellationToken cancellationToken) => true;

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // A null root yields an empty result instead of throwing when its descendants are
            // enumerated.
            if (node is null) return Array.Empty<MemberAccessExpressionSyntax>();

            return from descendant in node.DescendantNodesAndSelf()
                where IsDesiredNode(descendant, semanticModel, cancellationToken)
                select descendant;
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel? semanticModel,
            CancellationToken cancellationToken)
        {
            bool IsDesiredInternal(MemberAccessExpressionSyntax syntax)
                => IsDesiredNodeInternal(syntax, semanticModel, cancellationToken);

            // With a blank InstanceName, a member access such as x.Count matches directly when
            // Count is listed.
            if (node is MemberAccessExpressionSyntax syntax &&
                string.IsNullOrWhiteSpace(InstanceName) &&
                MemberNames.Contains(syntax.Name.ToString())
            ) return IsDesiredInternal(syntax);

            // Every other case, including a listed-name miss under a blank InstanceName, is
            // decided by GetExpectedMemberAccess; a null result means no match.
            var expected = node.GetExpectedMemberAccess(InstanceName, MemberNames);

            return expected is not null && IsDesiredInternal(expected);
        }
    }
}
