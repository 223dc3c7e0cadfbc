/*
 * Describes diagnostic NORRADOR16004: a warning in category Norrador.Extensions, raised on
 * is-pattern expressions. Its Russian title advises replacing a pattern that checks a collection's
 * count is greater than zero with an extension method from Norrador.Core.Extensions.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    public class EnumerableLengthGreaterThanZeroPatternMatchingAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Extensions";

        protected override string Title =>
            "Вместо проверки коллекции на паттерн, проверяющий что количество элементов больше нуля, следует" +
            " использовать вызов метода расширения из пакета Norrador.Core.Extensions";

        /// <summary>
        /// A new list is built on each access. IsPatternExpression is the only node kind listed.
        /// </summary>
        public override IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>
        {
            Microsoft.CodeAnalysis.CSharp.SyntaxKind.IsPatternExpression
        };

        protected override Microsoft.CodeAnalysis.DiagnosticSeverity Severity => Microsoft.CodeAnalysis.DiagnosticSeverity.Warning;

        /// <summary>
        /// The ID reported for this rule.
        /// </summary>
        [PublicAPI]
        public override string DiagnosticId => "NORRADOR16004";
    }
}
