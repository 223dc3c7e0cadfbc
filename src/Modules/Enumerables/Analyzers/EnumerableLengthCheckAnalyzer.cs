using System.Collections.Generic;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.Parsers;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    /// <summary>
    /// Анализатор проверки количества элементов в различных коллекциях.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableLengthCheckAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<EnumerableLengthCheckParser, EnumerableLengthCheckAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;
    }

    /// <inheritdoc />
    public class EnumerableLengthCheckAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Linq";

        /// <inheritdoc />
        protected override string Title => "Вместо проверки на то, что количество элементов коллекции больше нуля, следует использовать вызов метода Any()";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds { get; } = new List<SyntaxKind>
        {
            SyntaxKind.GreaterThanExpression,
            SyntaxKind.EqualsExpression,
            SyntaxKind.NotEqualsExpression,
            SyntaxKind.LessThanExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR17001";
    }
}
