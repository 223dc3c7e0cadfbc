/*
 * Recognises a compilation unit that carries [assembly: ExcludeFromCodeCoverage]. Only
 * IsDesiredNode does work; GetNodes yields nothing for any input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.CodeCoverage.Parsers
{
    public class CodeCoverageAssemblyParser : ISyntaxNodesParser
    {
        private const string AttributeName = "ExcludeFromCodeCoverage";
        private const string TargetName = "assembly";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<SyntaxNode>();
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Any other node kind is rejected at once.
            if (node is not CompilationUnitSyntax compilationUnitSyntax)
                return false;

            // The attribute is matched by the type it binds to, so a qualified name or the
            // Attribute suffix counts as well.
            var attributeList = compilationUnitSyntax.AttributeLists
                .FirstOrDefault(x => x.Attributes.Any(a => semanticModel.GetSymbolInfo(a, cancellationToken).Symbol?.ContainingType.Name == AttributeName + "Attribute"));
            // Only the first list that holds a matching attribute is examined, and it is rejected
            // when it has no target specifier.
            if (attributeList?.Target is null)
                return false;

            // The target is compared ordinally with assembly, so a module: target does not count.
            return attributeList.Attributes.Any() && attributeList.Target.Identifier.ValueText.Equals(TargetName);
        }
    }
}
