/*
 * Reuses ConsoleOutputParser for test projects and reports NORRADOR10004, so that console output
 * in tests is steered to ITestOutputHelper rather than ILogger.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Logger.Parsers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class TestConsoleOutputAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<ConsoleOutputParser,
    TestConsoleOutputAnalyzerOptions>
{
    private const string TestOutputHelperMetadataName =
        "Xunit.Abstractions.ITestOutputHelper";

    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;

    /// <summary>
    /// Looks up the xUnit ITestOutputHelper type by its full metadata name, the same kind of
    /// package check that ConsoleOutputAnalyzer makes for ILogger&lt;T&gt;.
    /// </summary>
    protected override bool HasExpectedPackages(Compilation compilation) =>
        TypeExistInCompilation(compilation, TestOutputHelperMetadataName);
}
