using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

/// <summary>
/// NORRADOR10004: warning on invocation expressions, shares the console parser with NORRADOR10003 but
/// targets test projects.
/// </summary>
public class TestConsoleOutputAnalyzerOptions : AbstractAnalyzerOptions
{
    protected override string Category => "Norrador.Logger";

    protected override string Title =>
        "Вместо вывода данных в консоль, следует записывать их в лог, используя абстракцию ITestOutputHelper";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
        SyntaxKind.InvocationExpression
    };

    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    public override string DiagnosticId => "NORRADOR10004";
}
