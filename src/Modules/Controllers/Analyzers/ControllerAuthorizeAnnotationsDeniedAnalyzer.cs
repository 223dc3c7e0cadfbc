/*
 * Declares the analyzer for NORRADOR06008, which joins a parser type and an options type in the
 * generic base analyzer and registers on class declarations. It overrides where the diagnostic is
 * placed, so the warning sits on the class name instead of spanning the whole declaration with its
 * attributes and body.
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
  public class ControllerAuthorizeAnnotationsDeniedAnalyzer :
    AbstractSyntaxNodeDiagnosticAnalyzer<ControllerAuthorizeAnnotationsDeniedParser,
      ControllerAuthorizeAnnotationsDeniedAnalyzerOptions>
  {
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <summary>
    /// The cast assumes the node is a class declaration, the only kind listed in the options below.
    /// A node of any other kind would throw InvalidCastException here.
    /// </summary>
    protected override Location GetLocation(SyntaxNode node) => ((ClassDeclarationSyntax) node).Identifier.GetLocation();
  }


  /// <summary>
  /// Reports NORRADOR06008 for class declarations carrying authorization attributes; the matching
  /// code action strips them from the class.
  /// </summary>
  public class ControllerAuthorizeAnnotationsDeniedAnalyzerOptions : AbstractAnalyzerOptions
  {
    protected override string Category => "Norrador.Controllers";
    protected override string Title => "Запрещено использовать аннотации авторизации над классом контроллера";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
      SyntaxKind.ClassDeclaration
    };


    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    public override string DiagnosticId => "NORRADOR06008";
  }
}
