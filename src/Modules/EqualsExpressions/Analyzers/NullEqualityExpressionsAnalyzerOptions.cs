/*
 * Describes the NORRADOR03004 diagnostic: a code-style warning raised on `==` and `!=`
 * expressions, with a title recommending the `is` operator instead.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.EqualsExpressions.Analyzers
{
    public class NullEqualityExpressionsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.CodeStyle";
        protected override string Title => "Вместо оператора сравнения следует использовать оператор is";

        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
            { SyntaxKind.EqualsExpression, SyntaxKind.NotEqualsExpression };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        /// <summary>
        /// Must equal the ID in NullEqualityExpressionsCodeFix.FixableDiagnosticIds, or the rewrite
        /// is not offered for this diagnostic.
        /// </summary>
        public override string DiagnosticId => "NORRADOR03004";
    }
}
