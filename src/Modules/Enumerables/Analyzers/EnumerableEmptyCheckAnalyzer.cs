/*
 * Pairs a C# syntax-node analyzer with its options for the combined check that a collection is not
 * null and has elements. The options make logical-and and logical-or expressions the node kinds to
 * inspect, because such a check joins a null test and an element test with && or ||. They also
 * give the category, a title suggesting the existing extension method instead, Warning severity
 * and the NORRADOR16001 id.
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
    /// As with the other extension-method analyzers here, it covers all project kinds. Its
    /// HasExpectedPackages looks for the fully qualified EnumerableExtensions type in the
    /// compilation.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableEmptyCheckAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<EnumerableEmptyCheckParser, EnumerableEmptyCheckAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation)
            => TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
    }

    /// <inheritdoc />
    public class EnumerableEmptyCheckAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Extensions";

        /// <inheritdoc />
        protected override string Title => "Вместо проверки на null и на наличие элементов в коллекции, следует использовать уже реализованный метод расширения";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
        {
            SyntaxKind.LogicalAndExpression,
            SyntaxKind.LogicalOrExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR16001";
    }
}
