using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Async.Parsers;

namespace Norrador.Core.Analyzers.Modules.Async.Analyzers {
    /// <summary>
    ///     A DiagnosticAnalyzer for C#.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class CancellationTokenNoneAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<CancellationTokenNoneParser, CancellationTokenNoneAnalyzerOptions> {
        /// <summary>
        /// Test projects are skipped, so tests may pass CancellationToken.None.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    /// <summary>
    /// Settings for the check that reports CancellationToken.None passed to async calls;
    /// ReplaceCancellationTokenNoneCodeAction works on the same method nodes.
    /// </summary>
    public class CancellationTokenNoneAnalyzerOptions : AbstractAnalyzerOptions {
        protected override string Category => "Norrador.Methods";
        protected override string Title =>
            "Используется CancellationToken.None у асинхронного вызова вместо передачи токена отмены";
        /// <summary>
        ///     Видов синтаксических узлов, обрабатываемых анализатором
        /// </summary>
        /// <remarks>
        ///     Необходимо задать, чтобы иметь возможность регистрации анализатора для данного вида синтаксического дерева.
        /// </remarks>
        public override IEnumerable<SyntaxKind> SyntaxKinds =>
            new List<SyntaxKind> { SyntaxKind.MethodDeclaration };
        /// <summary>
        ///     Серьезность диагностики
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        /// <summary>
        ///     Идентификатор диагностики
        /// </summary>
        public override string DiagnosticId => "NORRADOR04002";
    }
}
