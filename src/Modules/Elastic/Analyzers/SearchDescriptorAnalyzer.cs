using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Extensions.Syntax;



namespace Norrador.Core.Analyzers.Modules.Elastic.Analyzers
{
    /// <summary>
    /// Анализатор, который обнаруживает вызовы SearchDescriptor без Size/Take
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class SearchDescriptorAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<Parsers.SearchDescriptorExpressionParser, SearchDescriptorAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }
}
