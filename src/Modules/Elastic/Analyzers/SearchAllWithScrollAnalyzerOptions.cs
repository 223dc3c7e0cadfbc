using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using System;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.Elastic.Analyzers
{
    /// <summary>
    /// Опции к <see cref="SearchAllWithScrollAnalyzer"/>
    /// </summary>
    public class SearchAllWithScrollAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Elasticsearch";

        /// <inheritdoc />
        protected override string Title => "Метод SearchAllWithScrollAsync помечен как Obsolete. Его вызов следует заменить вызовом метода SearchAllWithPointInTimeAsync.";

        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.InvocationExpression
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;

        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR09002";
    }
}
