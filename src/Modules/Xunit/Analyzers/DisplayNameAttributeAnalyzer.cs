/*
 * Declares the test-project rule NORRADOR12003, a warning about a missing test description. It
 * pairs DisplayNameAttributeParameterEmptyParser with the options below, and the shared base does
 * the analysis.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Xunit.CodeActions;
using Norrador.Core.Analyzers.Modules.Xunit.Parsers;

namespace Norrador.Core.Analyzers.Modules.Xunit.Analyzers
{
    /// <summary>
    /// Registers the analyzer for C# only.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class DisplayNameAttributeAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<DisplayNameAttributeParameterEmptyParser,
            DisplayNameAttributeAnalyzerOptions>
    {
        /// <summary>
        /// Restricts the base to projects of kind OnlyTestsProjects.
        /// </summary>
        protected override
            AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;

    }

    public class DisplayNameAttributeAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category { get; } = "Norrador.Tests";
        /// <summary>
        /// Russian title, meaning that the test description is missing.
        /// </summary>
        protected override string Title { get; } = "Отсутствует описание теста";

        /// <summary>
        /// Attribute is the only syntax kind listed, so attribute nodes are the ones named for
        /// inspection.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
                                                                       {
                                                                           SyntaxKind.Attribute
                                                                       };

        protected override DiagnosticSeverity Severity { get; } = DiagnosticSeverity.Warning;

        public override string DiagnosticId { get; } = "NORRADOR12003";
    }
}
