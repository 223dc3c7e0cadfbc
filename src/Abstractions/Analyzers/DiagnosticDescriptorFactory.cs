/*
 * Builds each analyzer's descriptor from its id, title, category and severity.
 */
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions.Analyzers
{
    public static class DiagnosticDescriptorFactory
    {
        public static DiagnosticDescriptor Create(string diagnosticId,
            string title,
            string category,
            DiagnosticSeverity severity)
        {
            // The title doubles as message format, and the help link ends with the diagnostic id.
            return new DiagnosticDescriptor(diagnosticId, title, title, category, severity,
                isEnabledByDefault: true,
                helpLinkUri: "https://docs.example/display/platform/" + diagnosticId);
        }
    }
}
