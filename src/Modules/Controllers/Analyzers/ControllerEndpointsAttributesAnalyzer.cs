/*
 * Flags public controller methods that lack an endpoint attribute and reports them at the method
 * name through ReportAllDiagnostics. The static options class owns the table that maps four
 * diagnostic IDs to HttpGet, HttpPost, HttpPut and HttpDelete. From that table it builds the error
 * descriptors, turns a reported ID back into the attribute name to add, and lists every ID. The
 * analyzer registers on class declarations and runs only outside test projects.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Controllers.CodeActions;

using static Microsoft.CodeAnalysis.CSharp.SyntaxKind;

namespace Norrador.Core.Analyzers.Modules.Controllers.Analyzers
{
  [DiagnosticAnalyzer(LanguageNames.CSharp)]
  public class ControllerEndpointsAttributesAnalyzer : NorradorAbstractDiagnosticAnalyzer
  {
    /// <summary>
    /// This text is passed to ContainsAttributeName to decide whether a method already carries an
    /// endpoint attribute.
    /// </summary>
    private const  string EndpointAttributesPrefix = "Http";

    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => CreateDiagnostics();

    protected override IEnumerable<SyntaxKind> SyntaxKinds => ControllerEndpointsAttributesAnalyzerOptions.SyntaxKinds;

    /// <summary>
    /// Each public method of a controller without a verb attribute gets one diagnostic per verb,
    /// on its name, so the fix finds the enclosing method.
    /// </summary>
    protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
    {
      // When the semantic check finds the class is not a controller, analysis ends without any
      // report.
      if (!context.Node.IsController(context.SemanticModel, context.CancellationToken))
        return;

      // Only direct method members of the class are checked. A method is skipped if it lacks the
      // public modifier or if ContainsAttributeName finds "Http" on its declared symbol; for
      // example, a public Save() with no attributes is reported, while a public Get() marked
      // [HttpGet] is not.
      var methods = ((ClassDeclarationSyntax)context.Node).Members
        .OfType<MethodDeclarationSyntax>()
        .Where(method => method.HasAnyModifiers(PublicKeyword)
                         && !context.SemanticModel.GetDeclaredSymbol(method, context.CancellationToken)
                           .ContainsAttributeName(EndpointAttributesPrefix));

      foreach (var method in methods)
        ReportAllDiagnostics(context, method.Identifier.GetLocation());
    }

    /// <summary>
    /// The descriptors are rebuilt from the options table on every read of SupportedDiagnostics, so
    /// adding a pair to that dictionary adds a descriptor without touching this class.
    /// </summary>
    private static ImmutableArray<DiagnosticDescriptor> CreateDiagnostics() =>
      ImmutableArray.Create(ControllerEndpointsAttributesAnalyzerOptions.GetSupportedDiagnostic().ToArray());
  }


  public static class ControllerEndpointsAttributesAnalyzerOptions
  {
    private const string Category = "Norrador.Controllers";


    public static IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
      ClassDeclaration
    };


    /// <summary>
    /// Keys are diagnostic IDs and values are the attribute names a fix would insert. Each pair
    /// yields one Error descriptor titled "Добавить атрибут" followed by the attribute name.
    /// </summary>
    private static readonly Dictionary<string, string> Attributes = new()
    {
      { "NORRADOR06001", "HttpGet" },
      { "NORRADOR06002", "HttpPost" },
      { "NORRADOR06003", "HttpPut" },
      { "NORRADOR06004", "HttpDelete" },
    };


    public static IEnumerable<DiagnosticDescriptor> GetSupportedDiagnostic() =>
      Attributes
        .Select(attribute =>
          DiagnosticDescriptorFactory.Create
          (
            diagnosticId: attribute.Key,
            "Добавить атрибут " + attribute.Value,
            Category,
            DiagnosticSeverity.Error
          )
        );

    /// <summary>
    /// An ID not in the table, such as "NORRADOR06005", returns an empty string, so callers must
    /// check for empty before using the result as an attribute name.
    /// </summary>
    public static string GetAttributeNameByDiagnosticId(string diagnosticId) =>
      Attributes.TryGetValue(diagnosticId, out var attributeName) ? attributeName : string.Empty;
    

    public static ImmutableArray<string> GetDiagnosticIds() =>
      ImmutableArray.Create
        (
          Attributes
            .Select(a => a.Key)
            .ToArray()
        );
  }
}
