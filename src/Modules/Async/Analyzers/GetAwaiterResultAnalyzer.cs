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
    public class GetAwaiterResultAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<GetAwaiterResultParser, GetAwaiterResultAnalyzerOptions> {
        /// <summary>
        /// Test projects are skipped, so tests may block on tasks.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    /// <summary>
    /// Settings for the check on blocking waits; ReplaceGetAwaiterResultInvocationCodeAction
    /// rewrites the invocation it reports.
    /// </summary>
    public class GetAwaiterResultAnalyzerOptions : AbstractAnalyzerOptions {
        protected override string Category => "Norrador.CodeStyle";
        protected override string Title => "Следует вызывать метод асинхронно";
        /// <summary>
        ///     Видов синтаксических узлов, обрабатываемых анализатором
        /// </summary>
        /// <remarks>
        ///     Необходимо задать, чтобы иметь возможность регистрации анализатора для данного вида синтаксического дерева.
        /// </remarks>
        public override IEnumerable<SyntaxKind> SyntaxKinds =>
            new List<SyntaxKind> { SyntaxKind
                .InvocationExpression };
        /// <summary>
        ///     Серьезность диагностики
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        /// <summary>
        ///     Идентификатор диагностики
        /// </summary>
        public override string DiagnosticId => "NORRADOR03005";
    }
}
