/*
 * A C# diagnostic analyzer whose behaviour comes from its generic base, which pairs
 * RequestAbortedExpressionParser with RequestAbortedExpressionsAnalyzerOptions. ProjectsKinds
 * selects OnlyNoTestsProjects.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;

namespace Norrador.Core.Analyzers.Modules.Controllers.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class RequestAbortedExpressionAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<RequestAbortedExpressionParser, RequestAbortedExpressionsAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }
}
