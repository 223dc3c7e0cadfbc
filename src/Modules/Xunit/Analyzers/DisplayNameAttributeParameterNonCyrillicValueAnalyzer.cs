/*
 * Declares NORRADOR12004, a warning in test projects for DisplayName values that
 * DisplayNameAttributeParameterNonCyrillicValueParser finds lacking Cyrillic characters.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Xunit.Parsers;

namespace Norrador.Core.Analyzers.Modules.Xunit.Analyzers
{
    /// <summary>
    /// Marks the type for discovery as a C# diagnostic analyzer; all checking lives in the generic
    /// base and the parser.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class DisplayNameAttributeParameterNonCyrillicValueAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<DisplayNameAttributeParameterNonCyrillicValueParser,
            DisplayNameAttributeParameterNonCyrillicValueAnalyzerOptions>
    {
        /// <summary>
        /// Only projects of kind OnlyTestsProjects are analyzed.
        /// </summary>
        protected override
            AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;
    }

    public class DisplayNameAttributeParameterNonCyrillicValueAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category { get; } = "Norrador.Tests";
        /// <summary>
        /// Russian title: the DisplayName argument value must contain Cyrillic characters.
        /// </summary>
        protected override string Title { get; } = "Значение аргумента DisplayName должно содержать кириллические символы";

        /// <summary>
        /// The single listed kind, Attribute, is the syntax handed to the parser.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>()
                                                                       {
                                                                           SyntaxKind.Attribute
                                                                       };

        /// <summary>
        /// A warning, so builds are not blocked unless warnings are treated as errors.
        /// </summary>
        protected override DiagnosticSeverity Severity { get; } = DiagnosticSeverity.Warning;

        /// <summary>
        /// Ids in the NORRADOR12xxx range group the test rules; keep this one unique among them.
        /// </summary>
        public override string DiagnosticId { get; } = "NORRADOR12004";
    }
}
