/*
 * Declares NORRADOR12001, a warning in test projects for attributes that
 * FactAndTheoryAttributesParser reports as lacking a DisplayName argument. The generic base runs
 * the parser and raises the diagnostic.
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
    /// Registers the analyzer for the C# language only.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class FactAndTheoryAttributesAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<FactAndTheoryAttributesParser, FactAndTheoryAttributesAnalyzerOptions>
    {
        /// <summary>
        /// The rule is limited to projects of kind OnlyTestsProjects.
        /// </summary>
        protected override
            AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;
    }

    public class FactAndTheoryAttributesAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category { get; } = "Norrador.Tests";
        /// <summary>
        /// Russian title: the attribute lacks a DisplayName parameter.
        /// </summary>
        protected override string Title { get; } = "Отсутствует параметр DisplayName у атрибута";

        /// <summary>
        /// Attribute is the only syntax kind listed for inspection.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
                                                                       {
                                                                           SyntaxKind.Attribute
                                                                       };

        protected override DiagnosticSeverity Severity { get; } = DiagnosticSeverity.Warning;

        /// <summary>
        /// This rule and NORRADOR12003 both concern descriptions, but they keep separate ids so they
        /// can be suppressed independently.
        /// </summary>
        public override string DiagnosticId { get; } = "NORRADOR12001";
    }
}
