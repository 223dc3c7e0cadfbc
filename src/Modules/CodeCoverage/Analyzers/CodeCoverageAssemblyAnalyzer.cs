/*
 * Checks that a test project marks itself with the assembly-level ExcludeFromCodeCoverage
 * attribute. For each compilation the callbacks run in a fixed order. AnalyzeStartCompilation
 * clears the shared flag, and AnalyzeSyntax hands compilation units to CodeCoverageAssemblyParser
 * until one matches. AnalyzeEndCompilation then reports NORRADOR14002 without a location if none
 * matched. Correctness depends on that order, because the flag carries the only result between the
 * callbacks.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.CodeCoverage.Parsers;

namespace Norrador.Core.Analyzers.Modules.CodeCoverage.Analyzers
{
    /// <summary>
    /// Reports NORRADOR14002 at most once per test project when no file carries the assembly-level
    /// coverage exclusion.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class CodeCoverageAssemblyAnalyzer : NorradorAbstractDiagnosticAnalyzer
    {
        /// <summary>
        /// The parser holds no state of its own, so one instance serves every compilation unit.
        /// </summary>
        private readonly ISyntaxNodesParser _parser = new CodeCoverageAssemblyParser();

        /// <summary>
        /// Any compilation unit can set this flag. Once it is true, later units are not parsed; it
        /// is cleared when the next compilation starts.
        /// </summary>
        private bool _attributeWasFound;

        protected override IEnumerable<SyntaxKind> SyntaxKinds => CodeCoverageAssemblyAnalyzerOptions.SyntaxKinds;

        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics
            => ImmutableArray.Create(CodeCoverageAssemblyAnalyzerOptions.SupportedDiagnostic);

        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;

        /// <summary>
        /// Without this reset, a match found in one compilation would stay set and hide the warning
        /// in the next compilation run by the same analyzer instance.
        /// </summary>
        protected override void AnalyzeStartCompilation(CompilationStartAnalysisContext context) =>
            _attributeWasFound = false;

        protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
        {
            // Once the flag is set, the parser is skipped, which avoids binding every attribute of
            // the remaining units. For example, if the second of three visited files carries the
            // attribute, the third is not parsed.
            if (!_attributeWasFound)
                _attributeWasFound = _parser.IsDesiredNode(context.Node, context.SemanticModel, context.CancellationToken);
        }

        protected override void AnalyzeEndCompilation(CompilationAnalysisContext context)
        {
            if (!_attributeWasFound)
                context.ReportDiagnostic(Diagnostic.Create(CodeCoverageAssemblyAnalyzerOptions.SupportedDiagnostic, Location.None));
        }
    }

    public static class CodeCoverageAssemblyAnalyzerOptions
    {
        private const string Category = "Norrador.CodeConventions";
        private const string Title = "Тестовый проект не исключен из данных о покрытии кода. Чтобы исключить его, используйте [assembly: ExcludeFromCodeCoverage].";

        public static IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.CompilationUnit };

        public static DiagnosticDescriptor SupportedDiagnostic => DiagnosticDescriptorFactory.Create(
            nameof(DiagnosticIds.NORRADOR14002),
            Title,
            Category,
            DiagnosticSeverity.Warning);
    }
}
