/*
 * Reports parameters of a documented member that have no matching param tag. GetNodes gathers
 * every ParameterSyntax below a member declaration and keeps those IsDesiredNode accepts.
 * IsDesiredNode judges each parameter against its own declaring member, not against the node
 * GetNodes was given.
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
    public class XmlDocParamTagExpectedParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes (SyntaxNode node, SemanticModel semanticModel,
                                                 CancellationToken cancellationToken) => node is MemberDeclarationSyntax member
                                                                                             ? member.DescendantNodes()
                                                                                                     .OfType<ParameterSyntax>()
                                                                                                     .Where(x => IsDesiredNode(x, semanticModel, cancellationToken))
                                                                                             : [ ];

        public bool IsDesiredNode (SyntaxNode node, SemanticModel semanticModel,
                                   CancellationToken cancellationToken)
        {
            // A parameter's grandparent is its declaring member (parameter, then parameter list,
            // then member), so lambda and local-function parameters are rejected here.
            if (node is not ParameterSyntax parameter || node.Parent?.Parent is not MemberDeclarationSyntax member)
                return false;
            // Operator declarations are never reported, whatever their documentation.
            if (member is OperatorDeclarationSyntax)
                return false;
            if (!member.ShouldHasParamTag(semanticModel, cancellationToken))
                return false;
            var memberDocumentations = member.GetDocumentationsXmlNodes().ToList();
            // A member with no summary element is not reported; otherwise the parameter is
            // reported when no param element carries its name. For example, Foo(int a, int b)
            // documented with a summary and only param a yields b.
            return GetNodesWithTagName(memberDocumentations, "summary").Any()
                && !GetNodesWithTagName(memberDocumentations, "param").Any(x => x.HasNameWithAttributeValue(parameter.Identifier.ValueText));
        }

        /// <summary>
        /// Tag names are compared ordinally, so Summary does not count as summary; self-closing
        /// tags such as an empty param element are not XmlElementSyntax and are skipped.
        /// </summary>
        private static IEnumerable<XmlElementSyntax> GetNodesWithTagName (IEnumerable<XmlNodeSyntax> nodes,
                                                                          string tagName) => nodes
           .OfType<XmlElementSyntax>()
           .Where(x => x.StartTag.Name.ToString().Equals(tagName, StringComparison.Ordinal));
    }
}
