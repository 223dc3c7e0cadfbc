/*
 * Declares a C# diagnostic analyzer for rule NORRADOR06007 by pairing a parser type with an
 * options type in a generic base analyzer. The options supply the category, the title, warning
 * severity and one syntax kind, method declarations, for the analysis to register on.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;

namespace Norrador.Core.Analyzers.Modules.Controllers.Analyzers
{
  [DiagnosticAnalyzer(LanguageNames.CSharp)]
  public class AuthorizeAnnotationsExistAnalyzer :
    AbstractSyntaxNodeDiagnosticAnalyzer<AuthorizeAnnotationsExistParser, AuthorizeAnnotationsExistAnalyzerOptions>
  {
    /// <summary>
    /// The base class's project-kind filter limits this rule to projects that are not test
    /// projects.
    /// </summary>
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
  }


  /// <summary>
  /// Checks each method declaration for an explicit authorization annotation and reports a warning
  /// under NORRADOR06007.
  /// </summary>
  public class AuthorizeAnnotationsExistAnalyzerOptions : AbstractAnalyzerOptions
  {
    protected override string Category => "Norrador.Controllers";
    protected override string Title => "Необходимо явно указать аннотацию авторизации над публичным методом контроллера";

    /// <summary>
    /// A new list is built on each access, and method declarations are the only kind listed.
    /// </summary>
    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
      SyntaxKind.MethodDeclaration
    };


    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    public override string DiagnosticId => "NORRADOR06007";
  }
}
