using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Elastic.Analyzers
{
    /// <summary>
    /// Анализатор, который находит вызовы метода SearchAllWithScrollAsync и предупреждает, что они должны быть заменены
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class SearchAllWithScrollAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<Parsers.SearchAllWithScrollParser, SearchAllWithScrollAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }
}
