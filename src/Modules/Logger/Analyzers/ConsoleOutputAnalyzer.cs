/*
 * Registers the console-output rule for non-test C# projects by pairing ConsoleOutputParser with
 * ConsoleOutputAnalyzerOptions through the shared syntax-node analyzer base.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Logger.Parsers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class ConsoleOutputAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<ConsoleOutputParser,
    ConsoleOutputAnalyzerOptions>
{
    private const string LoggerMetadataName =
        "Microsoft.Extensions.Logging.ILogger`1";

    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <summary>
    /// The backtick-1 suffix is the CLR metadata form of the one-parameter generic
    /// ILogger&lt;T&gt;, so this lookup targets the generic interface and not the plain ILogger.
    /// </summary>
    protected override bool HasExpectedPackages(Compilation compilation) =>
        TypeExistInCompilation(compilation, LoggerMetadataName);
}
