using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace Norrador.Core.Analyzers.Abstractions.Analyzers
{
    /// <summary>
    ///     Analyzer options.
    /// </summary>
    public abstract class AbstractAnalyzerOptions
    {
        /// <summary>
        ///     Analyzer category.
        /// </summary>
        protected abstract string Category { get; }

        /// <summary>
        ///     Diagnostic title.
        /// </summary>
        protected abstract string Title { get; }

        /// <summary>
        ///     Diagnostic severity.
        /// </summary>
        protected abstract DiagnosticSeverity Severity { get; }

        /// <summary>
        ///     Supported diagnostic.
        /// </summary>
        public DiagnosticDescriptor SupportedDiagnostic =>
            DiagnosticDescriptorFactory.Create(DiagnosticId, Title, Category, Severity);

        /// <summary>
        ///     Supported syntax kinds.
        /// </summary>
        public abstract IEnumerable<SyntaxKind> SyntaxKinds { get; }

        /// <summary>
        ///     Diagnostic id.
        /// </summary>
        public abstract string DiagnosticId { get; }
    }
}
