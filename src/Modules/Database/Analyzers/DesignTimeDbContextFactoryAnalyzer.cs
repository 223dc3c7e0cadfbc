/*
 * Declares the analyzer for diagnostic NORRADOR02002 by combining a parser and an options class
 * through AbstractSyntaxNodeDiagnosticAnalyzer. Neither class here holds logic of its own. The
 * options restrict the visited syntax to parameters and give the diagnostic its category, warning
 * severity and a title about IDesignTimeDbContextFactory<T> in user code.
 * DesignTimeDbContextFactoryParser decides which parameters are reported.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Database.Parsers;

namespace Norrador.Core.Analyzers.Modules.Database.Analyzers
{
    /// <summary>
    /// Test projects are excluded through ProjectsKinds, so the same parameter in a test project
    /// produces no diagnostic.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class DesignTimeDbContextFactoryAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<DesignTimeDbContextFactoryParser, DesignTimeDbContextFactoryAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    /// <summary>
    /// Настройки <see cref="DesignTimeDbContextFactoryAnalyzer"/>.
    /// </summary>
    public class DesignTimeDbContextFactoryAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Database";

        /// <inheritdoc />
        protected override string Title => "IDesignTimeDbContextFactory<T> не должен использоваться в пользовательском коде";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.Parameter };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR02002";
    }
}
