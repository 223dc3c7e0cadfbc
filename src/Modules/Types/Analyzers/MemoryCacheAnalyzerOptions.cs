using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.Types.Analyzers
{
    /// <summary>
    /// Опции для анализатора реализации <see cref="IMemoryCache"/>
    /// </summary>
    public class MemoryCacheAnalyzerOptions
        : AbstractAnalyzerOptions
    {
        /// <inheritdoc cref="AbstractAnalyzerOptions.Category" />
        protected override string Category => "Norrador.Types";

        /// <inheritdoc cref="AbstractAnalyzerOptions.Title" />
        protected override string Title
            => "Нужно использовать INorradorMemoryCache для учета конвенций о времени жизни кэша";

        /// <inheritdoc cref="AbstractAnalyzerOptions.SyntaxKinds" />
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
            {
                SyntaxKind.Parameter
            };

        /// <inheritdoc cref="DiagnosticDescriptor.DefaultSeverity" />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <inheritdoc cref="AbstractAnalyzerOptions.DiagnosticId" />
        public override string DiagnosticId => "NORRADOR15005";
    }
}
