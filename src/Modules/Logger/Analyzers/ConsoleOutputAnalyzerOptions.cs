/*
 * Configures the console-output rule, which inspects invocation expressions and reports a warning
 * in the Norrador.Logger category under id NORRADOR10003.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

/// <summary>
/// NORRADOR10003: warning on invocation expressions; the parser decides which invocations count as
/// console output.
/// </summary>
public class ConsoleOutputAnalyzerOptions : AbstractAnalyzerOptions
{
    protected override string Category => "Norrador.Logger";

    /// <summary>
    /// The Russian title shown with the diagnostic points users from console output to the
    /// Microsoft ILogger abstraction.
    /// </summary>
    protected override string Title =>
        "Вместо вывода данных в консоль, следует записывать их в лог, используя Microsoft абстракцию ILogger";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
        SyntaxKind.InvocationExpression
    };

    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    public override string DiagnosticId => "NORRADOR10003";
}
