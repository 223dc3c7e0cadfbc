/*
 * Declares the analyzer for NORRADOR06006 through the generic base analyzer, with a parser type
 * and an options type. It registers on method declarations outside test projects and reports a
 * warning whose title requires a controller method to delegate its work to a service; the
 * diagnostic is placed on the method name.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;

namespace Norrador.Core.Analyzers.Modules.Controllers.Analyzers
{
  [DiagnosticAnalyzer(LanguageNames.CSharp)]
  public class ControllerServicesAnalyzer :
    AbstractSyntaxNodeDiagnosticAnalyzer<ControllerServicesParser, ControllerServicesAnalyzerOptions>
  {
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <summary>
    /// The cast assumes a method declaration, which is the only syntax kind in the options; any
    /// other node kind would throw InvalidCastException.
    /// </summary>
    protected override Location GetLocation(SyntaxNode node) => ((MethodDeclarationSyntax) node).Identifier.GetLocation();
  }


  public class ControllerServicesAnalyzerOptions : AbstractAnalyzerOptions
  {
    protected override string Category => "Norrador.Controllers";
    protected override string Title => "Метод контроллера должен делегировать работу сервису";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
      SyntaxKind.MethodDeclaration
    };


    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <summary>
    /// Shares the NORRADOR06 prefix with the other controller rules in the "Norrador.Controllers"
    /// category.
    /// </summary>
    public override string DiagnosticId => "NORRADOR06006";
  }
}
