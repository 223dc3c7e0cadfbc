/*
 * Reports NORRADOR12007 on classes that TestCaseCollectorParser accepts, using the settings from
 * TestCaseCollectorAnalyzerOptions. It runs only in projects the base class treats as non-test,
 * and only when the compilation contains GenerateTestCaseCollectorAttribute.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.TestCaseCollector.Parsers;

namespace Norrador.Core.Analyzers.Modules.TestCaseCollector.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class TestCaseCollectorAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<TestCaseCollectorParser,
        TestCaseCollectorAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation,
            "Norrador.Core.TestCaseCollector.GenerateTestCaseCollectorAttribute");

        /// <summary>
        /// The options subscribe to class declarations only, so this cast holds, and the diagnostic
        /// covers just the class name.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node) =>
            ((TypeDeclarationSyntax) node).Identifier.GetLocation();
    }
}
