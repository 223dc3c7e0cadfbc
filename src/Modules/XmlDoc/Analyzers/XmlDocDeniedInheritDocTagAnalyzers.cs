/*
 * Pairs the inheritdoc parser with options for a warning on classes, interfaces, methods,
 * properties and records where an inheritdoc tag stands where a summary tag is wanted. The
 * analyzer is limited to the OnlyNoTestsProjects project kind. Unlike the type-documentation
 * analyzer, it does not override GetLocation, so the base class decides where the diagnostic is
 * placed.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Inheritdoc;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class XmlDocDeniedInheritDocTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocDeniedInheritDocTagParser, XmlDocDeniedInheritDocTagAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class XmlDocDeniedInheritDocTagAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.XmlDoc";

        protected override string Title => "Вместо XMLDOC тега inheritdoc должен быть тег summary";

        /// <summary>
        /// Methods and properties appear here but not in the missing-documentation analyzer. The
        /// node passed to the parser may therefore be a member rather than a type.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new[]
        {
            SyntaxKind.ClassDeclaration,
            SyntaxKind.InterfaceDeclaration,
            SyntaxKind.MethodDeclaration,
            SyntaxKind.PropertyDeclaration,
            SyntaxKind.RecordDeclaration,
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR13011";
    }
}
