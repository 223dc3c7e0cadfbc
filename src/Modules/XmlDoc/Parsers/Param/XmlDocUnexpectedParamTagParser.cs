/*
 * Flags a documented member that carries a param tag naming none of its parameters. GetNodes
 * always returns an empty sequence, so the check runs only through IsDesiredNode on the member
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Param
{
    public class XmlDocUnexpectedParamTagParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes (SyntaxNode node,
                                                 SemanticModel semanticModel, CancellationToken cancellationToken) =>
            [
            ];

        public bool IsDesiredNode (SyntaxNode node,
                                   SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Members for which ShouldHasParamTag is false are skipped, so their param tags are
            // never checked here.
            if (node is not MemberDeclarationSyntax member || !member.ShouldHasParamTag(semanticModel, cancellationToken))
                return false;

            var memberDocumentations = member.GetDocumentationsXmlNodes().ToList();
            // Requires a summary, then looks for a param element whose name matches no entry from
            // GetMemberParameters. For Foo(int a) documented with params a and b, the b tag makes
            // the member reported. Self-closing param tags are not XmlElementSyntax and are
            // ignored.
            return GetNodesWithTagName(memberDocumentations, "summary").Any()
                && GetNodesWithTagName(memberDocumentations, "param").Any(x =>
                                                                              !member.GetMemberParameters().Any(parameter =>
                                                                                                                    x.HasNameWithAttributeValue(parameter.Identifier.ValueText)));
        }

        private static IEnumerable<XmlElementSyntax> GetNodesWithTagName (IEnumerable<XmlNodeSyntax> nodes,
                                                                          string tagName) => nodes
           .OfType<XmlElementSyntax>()
           .Where(x => x.StartTag.Name.ToString().Equals(tagName, StringComparison.Ordinal));
    }
}
