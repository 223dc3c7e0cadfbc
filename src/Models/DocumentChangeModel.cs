using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Models
{
    /// <summary>
    /// Groups a Roslyn document with its syntax node changes and a using directive string.
    /// </summary>
    public class DocumentChangeModel {
        public Document Document { get; set; }
        public IEnumerable<SyntaxNodeChangeModel> Nodes { get; set; }
        public string NeededUsing { get; set; }
    }
}
