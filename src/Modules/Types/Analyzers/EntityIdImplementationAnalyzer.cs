/*
 * Reports a warning on a class, struct or record declaration when one of four parsers recognises
 * it, pairing each parser with the NORRADOR1500x descriptor it raises. The same list of pairs
 * feeds both SupportedDiagnostics and the per-node check in AnalyzeSyntax, so a new pair added
 * there is covered by both. Node kinds and descriptors come from
 * EntityIdImplementationAnalyzerOptions, and ProjectsKinds is set to OnlyNoTestsProjects.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.Types.Parsers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.Types.Analyzers
{
    /// <summary>
    /// Анализатор создания моделей из ключа сущности
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EntityIdImplementationAnalyzer
        : NorradorAbstractDiagnosticAnalyzer
    {
        /// <inheritdoc cref="NorradorAbstractDiagnosticAnalyzer.ProjectsKinds" />
        protected override AnalyzingProjectsKinds ProjectsKinds =>
            AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// Expression-bodied, so each read builds a new list with fresh parser instances. Order
        /// matters: AnalyzeSyntax takes the first parser that accepts a node, so a declaration
        /// matched by several parsers only gets the earliest one's diagnostic.
        /// </summary>
        private static IEnumerable<(ISyntaxNodesParser, DiagnosticDescriptor)?> ParsersAndDiagnostics =>
            new List<(ISyntaxNodesParser, DiagnosticDescriptor)?>
            {
                (new CreateAuditSecureParser(), EntityIdImplementationAnalyzerOptions.CreateAuditSecureDiagnostic),
                (new CreateDateParser(), EntityIdImplementationAnalyzerOptions.CreateDateDiagnostic),
                (new UpdateAuditSecureParser(), EntityIdImplementationAnalyzerOptions.UpdateAuditSecureDiagnostic),
                (new UpdateDateParser(), EntityIdImplementationAnalyzerOptions.UpdateDateDiagnostic)
            };

        /// <inheritdoc cref="DiagnosticAnalyzer.SupportedDiagnostics" />
        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics =>
            ImmutableArray.Create(ParsersAndDiagnostics.Select(x => x.Value.Item2).ToArray());

        /// <inheritdoc cref="NorradorAbstractDiagnosticAnalyzer.SyntaxKinds" />
        protected override IEnumerable<SyntaxKind> SyntaxKinds =>
            EntityIdImplementationAnalyzerOptions.SyntaxKinds;

        /// <inheritdoc cref="NorradorAbstractDiagnosticAnalyzer.AnalyzeSyntax" />
        protected override void AnalyzeSyntax(
            SyntaxNodeAnalysisContext context)
        {
            // Tests parsers in list order and stops at the first match; with no match
            // FirstOrDefault returns null, because the elements are nullable tuples.
            var parserAndDiagnostic = ParsersAndDiagnostics
                .FirstOrDefault(x => x.HasValue
                    && x.Value.Item1
                        .IsDesiredNode(context.Node, context.SemanticModel, context.CancellationToken));
            // An unmatched search leaves this null, which skips the report below.
            var diagnostic = parserAndDiagnostic?.Item2;
            if (diagnostic != null)
            {
                // The location spans the whole declaration node, not only its identifier.
                context.ReportDiagnostic(Diagnostic.Create(diagnostic,
                    context.Node.GetLocation()));
            }
        }
    }
}
