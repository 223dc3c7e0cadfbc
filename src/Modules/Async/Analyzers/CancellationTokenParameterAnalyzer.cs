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
    public class CancellationTokenParameterAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<CancellationTokenParameterParser,
            CancellationTokenParameterAnalyzerOptions> {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
        /// <summary>
        /// A method marked with an attribute of this name is not reported, which lets a method stay
        /// without a token on purpose.
        /// </summary>
        protected override IEnumerable<string> SuppressedAttributesNames =>
            new[] {"SuppressAddCancellationTokenWarning"};
    }

    /// <summary>
    /// Settings for the check on async methods that take no CancellationToken parameter.
    /// </summary>
    public class CancellationTokenParameterAnalyzerOptions : AbstractAnalyzerOptions {
        protected override string Category => "Norrador.Methods";
        protected override string Title =>
            "Отсутствует параметр CancellationToken у асинхронного метода";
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
        public override string DiagnosticId => "NORRADOR04001";
    }
}
