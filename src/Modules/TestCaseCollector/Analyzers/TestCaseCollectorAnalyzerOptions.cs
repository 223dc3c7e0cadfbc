/*
 * Describes diagnostic NORRADOR12007 as a warning in category Norrador.Tests, raised on class
 * declarations, with a title asking to add the GenerateTestCaseCollector attribute.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.TestCaseCollector.Analyzers
{
    public class TestCaseCollectorAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Tests";

        protected override string Title =>
            "Для сбора тестовых данных, классу следует добавить аттрибут GenerateTestCaseCollector";

        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
            {SyntaxKind.ClassDeclaration};

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <summary>
        /// This id must match the one listed by AddTestCaseCollectorAttributeCodeFix, or the fix is
        /// not offered.
        /// </summary>
        public override string DiagnosticId => "NORRADOR12007";
    }
}
