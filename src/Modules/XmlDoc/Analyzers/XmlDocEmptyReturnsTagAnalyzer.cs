/*
 * Pairs the empty-returns parser with options for a warning on a returns tag left without text. It
 * is restricted to the OnlyNoTestsProjects project kind and shares the Norrador.XmlDoc category
 * with the other analyzers here.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class XmlDocEmptyReturnsTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocEmptyReturnsTagParser, XmlDocEmptyReturnsTagAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class XmlDocEmptyReturnsTagAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.XmlDoc";

        protected override string Title => "Тег returns у XMLDOC должен быть заполнен";

        /// <summary>
        /// Only MethodDeclaration is listed. Constructors, operators and local functions are not
        /// handed to this parser.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new[]
        {
            SyntaxKind.MethodDeclaration,
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR13004";
    }
}
