/*
 * Declares NORRADOR12002, raised through SkipArgumentParser on attributes in test projects; it
 * asks that the reason for skipping a test be stated explicitly.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Xunit.Parsers;

namespace Norrador.Core.Analyzers.Modules.Xunit.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class SkipArgumentAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<SkipArgumentParser, SkipArgumentAnalyzerOptions>
    {
        /// <summary>
        /// As with the other test rules, only OnlyTestsProjects are analyzed.
        /// </summary>
        protected override
            AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;
    }

    public class SkipArgumentAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category { get; } = "Norrador.Tests";
        protected override string Title { get; } = "Явно укажите причину пропуска теста";
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>() { SyntaxKind.Attribute };

        /// <summary>
        /// Error severity, unlike the warnings of NORRADOR12001, 12003 and 12004, so a hit fails
        /// the build.
        /// </summary>
        protected override DiagnosticSeverity Severity { get; } = DiagnosticSeverity.Error;

        public override string DiagnosticId { get; } = "NORRADOR12002";
    }
}
