/*
 * Decides whether a node carries XML documentation tags, named by a subclass, that need attention.
 * IsDesiredNode first runs the IsDesiredNodeInternal hook, then collects matching tags with
 * GetTags. It then either accepts any tag at all, or requires a blank tag plus an
 * IsSuitableDocumentationExist result equal to a subclass flag. Subclasses steer it through three
 * overridable properties and the hook.
 */
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

public abstract class AbstractXmlDocTagParser : AbstractParametrizedParser<DocumentationTextProvider>
{
    /// <summary>
    /// Element names matched by GetTags. For methods they also select which
    /// IsSuitableDocumentationExist arm runs; a list holding only param matches none of the method
    /// arms.
    /// </summary>
    protected abstract string[] TagNames { get; }

    /// <summary>
    /// When true, any node with a matching tag is reported, and both the blank-text check and the
    /// documentation check are skipped.
    /// </summary>
    protected virtual bool CheckOnlyExisting => false;

    /// <summary>
    /// The result IsSuitableDocumentationExist must give. False keeps blank tags that have no
    /// documentation text; true keeps blank tags that do have it. Two parsers with the same tags
    /// and opposite flags therefore never both match one node.
    /// </summary>
    protected virtual bool ReturnTrueIfSuitableXmlDocumentationExist => false;

    /// <summary>
    /// With CheckOnlyExisting the tag only has to be present; otherwise a tag must be blank, and
    /// whether the provider has text for it decides between the empty and the fill parsers.
    /// </summary>
    public override bool IsDesiredNode(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        if (!IsDesiredNodeInternal(node, semanticModel, cancellationToken))
        {
            return false;
        }

        var tags = GetTags(node);

        if (CheckOnlyExisting)
        {
            return tags.Any();
        }

        // Example: a method has an empty returns element and GetMethodReturnDocumentation gives
        // non-blank text. A fill parser then compares true == true and matches; an empty parser
        // compares true == false and does not.
        return tags.Any(x => string.IsNullOrWhiteSpace(x.GetTextDescription()))
               && IsSuitableDocumentationExist(node, semanticModel, cancellationToken) == ReturnTrueIfSuitableXmlDocumentationExist;
    }

    /// <summary>
    /// Subclass filter run before any tags are read; returning false ends the check at once.
    /// </summary>
    protected virtual bool IsDesiredNodeInternal(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        return true;
    }

    private bool IsSuitableDocumentationExist(
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        // Any node kind not listed, such as a type declaration, falls through to false.
        return node switch
        {
            PropertyDeclarationSyntax or ParameterSyntax or EnumMemberDeclarationSyntax =>
                !string.IsNullOrWhiteSpace(OptionsProvider.GetSyntaxNodeDocumentation(node, semanticModel, cancellationToken)),
            MethodDeclarationSyntax method when
                TagNames.Contains("summary") && !TagNames.Contains("returns") =>
                !string.IsNullOrWhiteSpace(OptionsProvider.GetMethodSummaryDocumentation(method)),
            MethodDeclarationSyntax method when
                !TagNames.Contains("summary") && TagNames.Contains("returns") =>
                !string.IsNullOrWhiteSpace(
                    OptionsProvider.GetMethodReturnDocumentation(method, semanticModel, cancellationToken)),
            MethodDeclarationSyntax method when
                TagNames.Contains("summary") && TagNames.Contains("returns") =>
                !string.IsNullOrWhiteSpace(OptionsProvider.GetMethodSummaryDocumentation(method)) &&
                !string.IsNullOrWhiteSpace(
                    OptionsProvider.GetMethodReturnDocumentation(method, semanticModel, cancellationToken)),
            _ => false
        };
    }

    /// <summary>
    /// A parameter's tags are the param tags of its member that name it.
    /// </summary>
    private IEnumerable<XmlElementSyntax> GetTags(SyntaxNode node) =>
        node is ParameterSyntax parameter
            ? parameter.Parent.Parent.GetXmlTagElements(TagNames)
                .Where(x => x.HasNameWithAttributeValue(parameter.Identifier.ValueText))
            : node.GetXmlTagElements(TagNames);
}
