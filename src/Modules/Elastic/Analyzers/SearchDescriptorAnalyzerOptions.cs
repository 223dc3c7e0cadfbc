using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.Elastic.Analyzers
{
    /// <summary>
    /// Опции к <see cref="SearchDescriptorAnalyzer"/>
    /// </summary>
    public class SearchDescriptorAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Elasticsearch";

        /// <inheritdoc />
        protected override string Title => "Требуется добавить Size/Take для поиска";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.InvocationExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR09001";
    }
}
