/*
 * Finds declarations that have no documentation comment. GetNodes takes a type declaration and
 * returns that type and every member declaration nested in it that IsDesiredMember accepts,
 * including nested types and their members. IsDesiredNode answers whether any such declaration
 * exists at or below a node. A partial type is skipped when another of its declarations, found
 * through the semantic model, has documentation; if no symbol is found, that check yields false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers
{
    public partial class XmlDocDocumentationsParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes (SyntaxNode node, SemanticModel semanticModel,
                                                 CancellationToken cancellationToken) =>
            node is not BaseTypeDeclarationSyntax baseType ? Array.Empty<SyntaxNode>() :
                baseType
                    .DescendantNodesAndSelf()
                    .OfType<MemberDeclarationSyntax>()
                    .Where(x => IsDesiredMember(x, semanticModel, cancellationToken));

        public bool IsDesiredNode (SyntaxNode node, SemanticModel semanticModel,
                                   CancellationToken cancellationToken) =>
            node.DescendantNodesAndSelf()
                .OfType<MemberDeclarationSyntax>()
                .Any(x => IsDesiredMember(x, semanticModel, cancellationToken));

        private static bool IsDesiredMember (SyntaxNode node, SemanticModel semanticModel,
                                             CancellationToken cancellationToken)
        {
            // Type declarations are MemberDeclarationSyntax too, so the access-modifier test below
            // applies to them as well.
            if (node is not BaseTypeDeclarationSyntax and not MemberDeclarationSyntax)
                return false;
            if (IsPartialClassWithDocumentation(node, semanticModel, cancellationToken))
                return false;
            // Declarations for which HasDocumentedAccessModifiers is false are never reported,
            // however bare their comments.
            if (node is MemberDeclarationSyntax member && !member.HasDocumentedAccessModifiers())
                return false;
            // A comment made only of whitespace counts as missing, the same as having none.
            return string.IsNullOrWhiteSpace (node.GetDocumentationComment());
        }

        /// <summary>
        /// A partial type another of whose declarations carries a documentation comment.
        /// </summary>
        private static bool IsPartialClassWithDocumentation (SyntaxNode node, SemanticModel semanticModel,
                                                             CancellationToken cancellationToken) =>
            node is TypeDeclarationSyntax type && type.Modifiers.Any(SyntaxKind.PartialKeyword) &&
            semanticModel.GetDeclaredSymbol(type, cancellationToken)?.DeclaringSyntaxReferences
                .Select(x => x.GetSyntax(cancellationToken))
                .Any(x => x != node && !string.IsNullOrWhiteSpace(x.GetDocumentationComment())) == true;
    }
}
