using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Async.Parsers;

namespace Norrador.Core.Analyzers.Modules.Async.Analyzers {
    /// <summary>
    ///     A DiagnosticAnalyzer for C#.
    ///     Учитывается
    ///     <a
    ///         href="https://devblogs.microsoft.com/pfxteam/please-include-cancellationtokenenumeratorcancellation-in-iasyncenumerablet-implementations/">
    ///         Please include CancellationToken and EnumeratorCancellation
    ///         in IAsyncEnumerable implementations
    ///     </a>
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class AsyncEnumerableCancellationTokenParameterAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<AsyncEnumerableCancellationTokenParameterParser,
            AsyncEnumerableCancellationTokenParameterAnalyzerOptions> {
        /// <summary>
        /// Test projects are never analyzed, so test code may declare such parameters without the
        /// attribute.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    /// <summary>
    /// Settings for the check on CancellationToken parameters of async streams that lack the
    /// EnumeratorCancellation attribute.
    /// </summary>
    public class AsyncEnumerableCancellationTokenParameterAnalyzerOptions : AbstractAnalyzerOptions {
        protected override string Category => "Norrador.Methods";
        protected override string Title =>
            "Отсутствует атрибут EnumeratorCancellation у параметра CancellationToken";
        /// <summary>
        ///     Видов синтаксических узлов, обрабатываемых анализатором
        /// </summary>
        /// <remarks>
        ///     Необходимо задать, чтобы иметь возможность регистрации анализатора для данного вида синтаксического дерева.
        /// </remarks>
        public override IEnumerable<SyntaxKind> SyntaxKinds =>
            new List<SyntaxKind> { SyntaxKind.Parameter };
        /// <summary>
        ///     Серьезность диагностики
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Hidden;
        /// <summary>
        ///     Идентификатор диагностики
        /// </summary>
        public override string DiagnosticId => "NORRADOR04004";
    }
}
