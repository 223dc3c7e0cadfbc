/*
 * Plugs IsNullOrWhiteSpaceInvocationParser and its options into the shared syntax-node analyzer
 * base, covering test and non-test projects alike.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.StringExtensions.Parsers;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class IsNullOrWhiteSpaceAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<IsNullOrWhiteSpaceInvocationParser, IsNullOrWhiteSpaceAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <summary>
        /// True only when the compilation contains the StringExtensions type from the namespace
        /// that IsNullOrWhiteSpaceCodeAction adds a using directive for.
        /// </summary>
        protected override bool HasExpectedPackages(Compilation compilation)
        {
            return TypeExistInCompilation(compilation, "Norrador.Core.Extensions.StringExtensions.StringExtensions");
        }
    }
}
