/*
 * Declares ReturnDisposableTaskAnalyzer, which runs ReturnDisposableTaskParser over non-test
 * projects at warning severity under id NORRADOR11001. Unlike the string analyzer, it does not
 * override HasExpectedPackages.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Tasks.Parsers;

namespace Norrador.Core.Analyzers.Modules.Tasks.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class ReturnDisposableTaskAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<ReturnDisposableTaskParser, ReturnDisposableTaskAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class ReturnDisposableTaskAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Tasks";

        protected override string Title => "Потенциальная опасность использования выгруженного участка памяти";

        /// <summary>
        /// Only return statements reach the parser, which matches ReturnDisposableTaskCodeAction,
        /// since that action rewrites a ReturnStatementSyntax.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds
            => new List<SyntaxKind>()
               {
                   SyntaxKind.ReturnStatement
               };
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR11001";
    }
}
