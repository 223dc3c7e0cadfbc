/*
 * Pairs declaration syntax nodes with the ReferencedSymbol results found for them, storing both
 * sequences exactly as passed, so a lazy sequence is re-evaluated on each enumeration.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.FindSymbols;

namespace Norrador.Core.Analyzers.Models
{
    public class DeclarationsAndReferencesModel
    {
        public DeclarationsAndReferencesModel(IEnumerable<SyntaxNode> declarations, IEnumerable<ReferencedSymbol> references)
        {
            Declarations = declarations;
            References = references;
        }

        public IEnumerable<SyntaxNode> Declarations { get; }

        public IEnumerable<ReferencedSymbol> References { get; }
    }
}
