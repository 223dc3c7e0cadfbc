using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models
{
  /// <summary>
  /// Result of parsing one builder chain, with operations keyed by the property they test.
  /// </summary>
  public class SourcePredicateOperations
  {
    /// <summary>
    /// The key under which SourceOperationsBuilder keeps the calls and conditions it cannot split.
    /// </summary>
    public const string NoChangeKey = "NoChange";

    public IdentifierNameSyntax BuilderIdentifier { get; set; }
    public Dictionary<string, IEnumerable<BaseSourceExpressionOperation>> Operations { get; set; }
  }
}
