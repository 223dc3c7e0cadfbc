using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Performance.Analyzers
{
    /// <inheritdoc />
    public class PerformanceLoopAnalyzerOptions : AbstractAnalyzerOptions
    {
        /// <inheritdoc />
        protected override string Category => "Norrador.Performance";
        /// <inheritdoc />
        protected override string Title => "[!] Потенциальная проблема производительности выполнения кода. Рассмотрите возможность вынести вызов метода за пределы цикла.";
        /// <inheritdoc />
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.MethodDeclaration
        };

        /// <inheritdoc />
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        /// <inheritdoc />
        public override string DiagnosticId => "NORRADOR18001";
    }
}
