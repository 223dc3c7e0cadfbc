/*
 * Supplies the diagnostic's metadata to the shared options base. It sets the category, the title,
 * warning severity and the id NORRADOR02001, which the code fix lists as fixable, and limits
 * analysis to invocation expressions.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Analyzers
{
    public class PredicateBuilderAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Database";

        protected override string Title => "Возможно упрощение построителя предикатов через использование уже реализованных методов";

        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.InvocationExpression
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR02001";
    }
}
