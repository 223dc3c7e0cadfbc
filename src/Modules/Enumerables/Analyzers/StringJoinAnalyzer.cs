/*
 * Defines diagnostic NORRADOR16009 and its analyzer. The options make it an informational message
 * in category Norrador.Extensions, raised on invocation expressions. Its Russian title suggests
 * replacing string.Join with an extension method from Norrador.Core.Extensions. The analyzer pairs
 * these options with StringJoinParser through its base class's type arguments. It runs in all
 * projects, but it also requires that a given extension type is present in the compilation.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    public class StringJoinAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Extensions";

        protected override string Title => "Вызов string.Join следует заменить на вызов метода расширения из пакета Norrador.Core.Extensions";

        public override IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>
        {
            Microsoft.CodeAnalysis.CSharp.SyntaxKind.InvocationExpression
        };

        /// <summary>
        /// Info severity, unlike the warnings in the other analyzers here.
        /// </summary>
        protected override Microsoft.CodeAnalysis.DiagnosticSeverity Severity => Microsoft.CodeAnalysis.DiagnosticSeverity.Info;

        [PublicAPI]
        public override string DiagnosticId => "NORRADOR16009";
    }

    #region Analyzer

    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class StringJoinAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<Parsers.StringJoinParser, StringJoinAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <summary>
        /// Looks the type up by its full metadata name. The override makes the analyzer depend on
        /// the extension package named in the title.
        /// </summary>
        protected override bool HasExpectedPackages(Microsoft.CodeAnalysis.Compilation compilation) =>
            TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
    }

    #endregion
}
