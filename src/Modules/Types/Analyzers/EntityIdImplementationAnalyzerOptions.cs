/*
 * Holds the shared settings for the four interface-implementation diagnostics: the declaration
 * kinds to inspect, and one descriptor per id. Each descriptor's title is the common text followed
 * by the interface name looked up in DiagnosticsAndInterfaceNames. Every descriptor is a Warning
 * in the Norrador.Types category.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.Types.Analyzers
{
    /// <summary>
    /// Опции для анализатора создания моделей и ключа сущности
    /// </summary>
    public static class EntityIdImplementationAnalyzerOptions
    {
        private const string Category = "Norrador.Types";
        private const string Title = "Класс должен быть унаследован от интерфейса";

        /// <summary>
        /// Class, struct and record declarations are the node kinds handed to the analyzer; a new
        /// list is built on each read.
        /// </summary>
        public static IEnumerable<SyntaxKind> SyntaxKinds =>
            new List<SyntaxKind>
            {
                SyntaxKind.ClassDeclaration,
                SyntaxKind.StructDeclaration,
                SyntaxKind.RecordDeclaration
            };

        /// <summary>
        /// Each of these properties calls CreateDiagnosticDescriptor on every read and so returns a
        /// new descriptor object each time; ids 15003 and 15004 get their interfaces from the
        /// dictionary, not from the order declared here.
        /// </summary>
        public static DiagnosticDescriptor CreateAuditSecureDiagnostic => CreateDiagnosticDescriptor("NORRADOR15001");
        public static DiagnosticDescriptor CreateDateDiagnostic => CreateDiagnosticDescriptor("NORRADOR15002");
        public static DiagnosticDescriptor UpdateDateDiagnostic => CreateDiagnosticDescriptor("NORRADOR15004");
        public static DiagnosticDescriptor UpdateAuditSecureDiagnostic => CreateDiagnosticDescriptor("NORRADOR15003");
        /// <summary>
        /// Maps a diagnostic id to the interface the fix adds, so the title reads, for example, "…
        /// ICreateDate" for NORRADOR15002.
        /// </summary>
        public static readonly Dictionary<string, string> DiagnosticsAndInterfaceNames = new Dictionary<string, string>
        {
            { "NORRADOR15001", "ICreateAuditSecure" },
            { "NORRADOR15002", "ICreateDate" },
            { "NORRADOR15003", "IUpdateAuditSecure" },
            { "NORRADOR15004", "IUpdateDate" }
        };

        private static DiagnosticDescriptor CreateDiagnosticDescriptor(string diagnosticId)
        {
            // The indexer throws KeyNotFoundException for an id missing from the dictionary, so
            // any new descriptor property needs a matching entry there.
            var interfaceName = DiagnosticsAndInterfaceNames[diagnosticId];
            return DiagnosticDescriptorFactory.Create(
                diagnosticId,
                Title + " " + interfaceName,
                Category,
                DiagnosticSeverity.Warning);
        }
    }
}
