/*
 * Produces a copy of a property, enum member, method or type declaration with its XML doc comment
 * filled in from DocumentationTextProvider. Types, properties and enum members get a single new
 * summary that replaces their leading trivia. Methods keep their existing doc nodes, and only
 * empty summary, returns and param elements are filled. Before a method is handled, the enclosing
 * type is passed to SetParentType, so parameter text can reuse that type's property summaries.
 * Other node kinds, constructors included, give null.
 */
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static Norrador.Core.Analyzers.Utils.SyntaxFactoryHelper;

namespace Norrador.Core.Analyzers.Services
{
    public class NodesDocumentationService
    {
        private readonly DocumentationTextProvider _documentationProvider;

        public NodesDocumentationService(DocumentationTextProvider documentationProvider) => _documentationProvider = documentationProvider;

        public SyntaxNode GetDocumentedNode(SyntaxNode changingNode, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return changingNode switch
            {
                PropertyDeclarationSyntax or EnumMemberDeclarationSyntax => AddPropertySummary(changingNode, semanticModel, cancellationToken),
                MethodDeclarationSyntax methodDeclarationSyntax => ChangeMethodDocumentation(methodDeclarationSyntax, semanticModel, cancellationToken),
                BaseTypeDeclarationSyntax typeDeclaration => AddTypeSummary(typeDeclaration, semanticModel, cancellationToken),
                _ => null,
            };
        }

        private SyntaxNode AddTypeSummary(BaseTypeDeclarationSyntax typeDeclaration, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var typeSymbol = typeDeclaration.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken);

            var summaryDocumentation = typeSymbol != null
                ? _documentationProvider.GetTypeDocumentation(typeSymbol)
                : string.Empty;

            // WithLeadingTrivia replaces all existing leading trivia, including any earlier
            // comment and the indentation.
            return typeDeclaration.WithLeadingTrivia(SummaryXmlDocumentation(summaryDocumentation.Trim()));
        }

        private SyntaxNode ChangeMethodDocumentation(
            BaseMethodDeclarationSyntax method,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var parentType = method.FindFirstParent<BaseTypeDeclarationSyntax>();

            _documentationProvider.SetParentType(parentType);

            // Each existing doc node may expand to several nodes, blank text nodes are dropped,
            // and each remaining node is prefixed with a new line and "///". For example, a
            // summary and a param give "\n/// <summary…>\n/// <param…>" plus a closing new line.
            var list = method.GetDocumentationsXmlNodes()
                .SelectMany(xmlNode => ChangeXmlNode(xmlNode, method, semanticModel, cancellationToken))
                .Select(FilterTextNodes)
                .Where(x => x != null)
                .SelectMany(x => new XmlNodeSyntax[] { XmlNewLineText(), TripleSlashTokens(), x })
                .Append(XmlNewLineText())
                .ToList();

            return method.WithLeadingTrivia(SyntaxFactory.Trivia(SyntaxFactory.DocumentationCommentTrivia(SyntaxKind.SingleLineDocumentationCommentTrivia,
                SyntaxFactory.List(list))));
        }

        /// <summary>
        /// Whitespace-only text nodes become null and are filtered out, because the separators are
        /// re-added around every kept node.
        /// </summary>
        private static XmlNodeSyntax FilterTextNodes(XmlNodeSyntax node)
        {
            if (node is not XmlTextSyntax xmlText) return node;

            var text = string.Join(string.Empty, xmlText.TextTokens.Select(t => t.ToString()));

            return string.IsNullOrWhiteSpace(text) ? null : node;
        }

        private IEnumerable<XmlNodeSyntax> ChangeXmlNode(
            XmlNodeSyntax xmlNode,
            BaseMethodDeclarationSyntax method,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Non-element nodes and elements that already have text pass through unchanged; only
            // empty elements are rewritten.
            if (xmlNode is not XmlElementSyntax element || !string.IsNullOrWhiteSpace(element.GetTextDescription()))
                return new XmlNodeSyntax[] { xmlNode };

            if (element.XmlTagHasName("summary"))
                return SummaryXmlNodes(_documentationProvider.GetMethodSummaryDocumentation(method));

            if (element.XmlTagHasName("returns"))
                return ReturnsXmlNodes(null, _documentationProvider.GetMethodReturnDocumentation(method, semanticModel, cancellationToken).Trim());

            // Param tags without a name, or whose name matches no parameter by ordinal comparison,
            // are kept as they are.
            var paramName = element.GetNameAttribute()?.Identifier.ToString();

            if (!element.XmlTagHasName("param") || string.IsNullOrEmpty(paramName))
                return new XmlNodeSyntax[] { element };

            var parameter = method.ParameterList.Parameters.FirstOrDefault(x => x.Identifier.ValueText.Equals(paramName, System.StringComparison.Ordinal));

            var parameterSymbol = parameter?.GetSymbol<IParameterSymbol>(semanticModel, cancellationToken);

            return parameterSymbol == null
                ? new XmlNodeSyntax[] { element }
                : CreateParamTag(parameterSymbol, _documentationProvider);
        }

        /// <summary>
        /// Like AddTypeSummary, this replaces all leading trivia with a fresh summary.
        /// </summary>
        private SyntaxNode AddPropertySummary(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return node.WithLeadingTrivia(SummaryXmlDocumentation(_documentationProvider
                .GetSyntaxNodeDocumentation(node, semanticModel, cancellationToken).Trim()));
        }
    }
}
