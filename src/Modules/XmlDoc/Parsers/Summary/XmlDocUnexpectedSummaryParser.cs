/*
 * Flags methods and properties that write their own summary where a base member's text could be
 * inherited. GetNodes always returns nothing, so the check runs through IsDesiredNode on the
 * declaration. IsDesiredNode resolves the declared symbol and gets its overridden and implemented
 * members from GetBaseMembers.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Summary
{
    public class XmlDocUnexpectedSummaryParser : ISyntaxNodesParser
    {
        public IEnumerable<SyntaxNode> GetNodes (SyntaxNode node,
                                                 SemanticModel semanticModel, System.Threading.CancellationToken cancellationToken) =>
            [
            ];

        /// <summary>
        /// A method or property with a hand-written summary and no inheritdoc that overrides or
        /// implements base members, unless all of them are undocumented source declarations, which
        /// have no text to inherit.
        /// </summary>
        public bool IsDesiredNode (SyntaxNode node,
                                   SemanticModel semanticModel, System.Threading.CancellationToken cancellationToken)
        {
            if (node is not (MethodDeclarationSyntax or PropertyDeclarationSyntax) ||
                !node.GetXmlTagElements("summary").Any() ||
                ((MemberDeclarationSyntax)node).GetInheritDocTag() != null)
                return false;

            // GetDeclaredSymbol may give null, which GetBaseMembers turns into an empty list and
            // therefore a false result.
            var baseMembers = GetBaseMembers(semanticModel.GetDeclaredSymbol(node, cancellationToken)).ToArray();

            // A base declared only in metadata has no syntax references and so counts as
            // documented: an override of object.ToString with its own summary is reported. Only
            // the first declaring reference is read, so for a base member with several
            // declarations just the first one's comment is checked.
            return baseMembers.Any() && !baseMembers.All(x =>
                x.DeclaringSyntaxReferences.Any() &&
                string.IsNullOrEmpty(x.DeclaringSyntaxReferences.First().GetSyntax(cancellationToken).GetDocumentationComment()));
        }

        private static IEnumerable<ISymbol> GetBaseMembers (ISymbol? symbol)
        {
            if (symbol is null)
                return [];

            var overridden = symbol switch
            {
                IMethodSymbol method => method.OverriddenMethod,
                IPropertySymbol property => property.OverriddenProperty,
                _ => (ISymbol?) null
            };

            // Every interface member of the containing type whose implementation there is this
            // symbol counts, explicit implementations included. The overridden member is appended
            // and then dropped by the null filter when it is null, as for a non-override.
            return symbol.ContainingType.AllInterfaces
                .SelectMany(x => x.GetMembers())
                .Where(x => SymbolEqualityComparer.Default.Equals(symbol.ContainingType.FindImplementationForInterfaceMember(x), symbol))
                .Append(overridden)
                .Where(x => x is not null)!;
        }
    }
}
