using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Models
{
    /// <summary>
    /// Pairs a syntax node with its replacement; IsValid is false if either one is null.
    /// </summary>
    public class SyntaxNodeChangeModel {
        public SyntaxNode OriginalNode { get; set; }
        public SyntaxNode ChangedNode { get; set; }

        public bool IsValid() => OriginalNode != null && ChangedNode != null;
    }
}
