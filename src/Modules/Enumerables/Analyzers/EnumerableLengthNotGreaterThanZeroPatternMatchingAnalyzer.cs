/*
 * Defines diagnostic NORRADOR16008 and the analyzer that reports it. The options make it a warning
 * in category Norrador.Extensions, raised on is-pattern expressions. Its Russian title advises
 * using the empty-collection pattern instead of a count-greater-than-zero pattern. The analyzer
 * joins these options with EnumerableLengthNotGreaterThanZeroPatternMatchingParser through its
 * base class's type arguments, so the options only list the node kind while the parser decides
 * what matches.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    public class EnumerableLengthNotGreaterThanZeroPatternMatchingAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Extensions";

        protected override string Title =>
            "Вместо проверки коллекции на паттерн, проверяющий что количество элементов больше нуля, следует" +
            " использовать паттерн пустой коллекции";

        /// <summary>
        /// The same node kind is listed for NORRADOR16004, so both rules see every is-pattern
        /// expression.
        /// </summary>
        public override IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>
        {
            Microsoft.CodeAnalysis.CSharp.SyntaxKind.IsPatternExpression
        };

        protected override Microsoft.CodeAnalysis.DiagnosticSeverity Severity => Microsoft.CodeAnalysis.DiagnosticSeverity.Warning;

        [PublicAPI]
        public override string DiagnosticId => "NORRADOR16008";
    }

    #region Analyzer

    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableLengthNotGreaterThanZeroPatternMatchingAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<Parsers.EnumerableLengthNotGreaterThanZeroPatternMatchingParser, EnumerableLengthNotGreaterThanZeroPatternMatchingAnalyzerOptions>
    {
        /// <summary>
        /// Runs in every project, test projects included.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;
    }

    #endregion
}
