/*
 * Declares the analyzer and options for the negated form of the null-and-elements check on a
 * collection. The options register only logical-not expressions as the node kind to inspect. They
 * share the category of the other extension-method rules and use a Warning severity and the
 * NORRADOR16002 id. The title suggests the existing extension method in place of the negation.
 */
using System.Collections.Generic;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    /// <summary>
    /// Covers all project kinds. HasExpectedPackages checks the compilation for the same fully
    /// qualified EnumerableExtensions type that the NORRADOR16001 and NORRADOR16003 analyzers use.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableEmptyCheckInversionAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<EnumerableEmptyCheckInversionParser, EnumerableEmptyCheckInversionAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation)
            => TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
    }

    /// <inheritdoc />
    public class EnumerableEmptyCheckInversionAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Extensions";

        /// <inheritdoc />
        protected override string Title => "Вместо использования логического отрицания, при проверки коллекции на null и на наличие в ней элементов, следует использовать уже реализованный метод расширения";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
        {
            SyntaxKind.LogicalNotExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR16002";
    }
}
