/*
 * Registers the null-or-enum equality check for every project kind, test projects included, by
 * wiring its parser and options into the shared syntax-node analyzer base.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.EqualsExpressions.Parsers;

namespace Norrador.Core.Analyzers.Modules.EqualsExpressions.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class NullEqualityExpressionsAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<NullEqualityExpressionsParser,NullEqualityExpressionsAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;
    }
}
