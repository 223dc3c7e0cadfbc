/*
 * Describes diagnostic NORRADOR17002, an Info-level report in the Norrador.Linq category raised on
 * invocation nodes, and the code fix matches the same id.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Linq.Analyzers
{
    public class LinqExpressionsPredicateAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Linq";
        protected override string Title => "Возможно использование строителя предикатов для создания Linq выражения";

        /// <summary>
        /// Only InvocationExpression nodes are handed to the parser; a new list is built on each
        /// read.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.InvocationExpression
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;
        public override string DiagnosticId => "NORRADOR17002";
    }
}
