/*
 * Declares a C# syntax-node analyzer and its options for comparisons that test how many elements a
 * collection has. The two types are joined through the generic base class, which takes the parser
 * type and the options type as arguments. The options make greater-than and equals expressions the
 * node kinds to inspect. They also set the category, a title recommending an extension method
 * instead of the conditional count check, Warning severity and the NORRADOR16003 id.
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
    /// The analyzer covers all project kinds. HasExpectedPackages answers by looking up the fully
    /// qualified EnumerableExtensions type, named in its string, in the compilation.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableConditionalLengthCheckAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<EnumerableConditionalLengthCheckParser, EnumerableConditionalLengthCheckAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation)
            => TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
    }

    /// <inheritdoc />
    public class EnumerableConditionalLengthCheckAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Extensions";

        /// <inheritdoc />
        protected override string Title => "Вместо условной проверки на то, что количество элементов коллекции больше нуля, следует использовать вызов метода расширения из пакета Norrador.Core.Extensions";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
        {
            SyntaxKind.GreaterThanExpression,
            SyntaxKind.EqualsExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR16003";
    }
}
