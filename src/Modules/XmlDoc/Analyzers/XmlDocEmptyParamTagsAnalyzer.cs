/*
 * Pairs the empty-param parser with options for a warning on param tags left without text. The
 * options register the Parameter node kind, so analysis is driven by each parameter rather than by
 * the method.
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
    public class XmlDocEmptyParamTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocEmptyParamsTagParser, XmlDocEmptyParamTagAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class XmlDocEmptyParamTagAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.XmlDoc";

        protected override string Title => "Тег param у XMLDOC должен быть заполнен";

        /// <summary>
        /// Each parameter node is analyzed on its own. FillXmlDocTagsCodeAction accordingly widens
        /// a parameter node to its containing method before rewriting the comment.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new[]
        {
            SyntaxKind.Parameter,
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR13003";
    }
}
