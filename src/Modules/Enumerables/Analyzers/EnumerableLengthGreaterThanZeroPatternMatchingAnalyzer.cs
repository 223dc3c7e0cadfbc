using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    /// <summary>
    /// Анализатор выявляющий неявные проверки количества элементов в коллекции на 'больше нуля'
    /// и предлагающий использовать корректные средства.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableLengthGreaterThanZeroPatternMatchingAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<EnumerableLengthGreaterThanZeroPatternMatchingParser, EnumerableLengthGreaterThanZeroPatternMatchingAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation)
            => TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
    }
}
