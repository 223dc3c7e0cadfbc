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
    ///         href="https://devblogs.microsoft.com/pfxteam/think-twice-before-using-iasyncenumerablet/">
    ///         Think twice
    ///         before using IAsyncEnumerable
    ///     </a>
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class AsyncEnumerableTypeAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<AsyncEnumerableTypeParser, AsyncEnumerableTypeAnalyzerOptions> {
        /// <summary>
        /// Test projects are skipped, so async streams in tests are never reported.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    /// <summary>
    /// Settings for the check that reports any use of IAsyncEnumerable.
    /// </summary>
    public class AsyncEnumerableTypeAnalyzerOptions : AbstractAnalyzerOptions {
        protected override string Category => "Norrador.CodeStyle";
        protected override string Title =>
            "Использование типа IAsyncEnumerable является потенциально опасным. "
            + "Рекомендуется переписать участок кода без его использования.";
        /// <summary>
        ///     Видов синтаксических узлов, обрабатываемых анализатором
        /// </summary>
        /// <remarks>
        ///     Необходимо задать, чтобы иметь возможность регистрации анализатора для данного вида синтаксического дерева.
        /// </remarks>
        public override IEnumerable<SyntaxKind> SyntaxKinds =>
            new List<SyntaxKind> {
                SyntaxKind.MethodDeclaration, SyntaxKind.PropertyDeclaration, SyntaxKind.FieldDeclaration,
                SyntaxKind.InvocationExpression, SyntaxKind.Parameter
            };
        /// <summary>
        ///     Серьезность диагностики
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Hidden;
        /// <summary>
        ///     Идентификатор диагностики
        /// </summary>
        public override string DiagnosticId => "NORRADOR03006";
    }
}
