using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

/// <summary>
/// NORRADOR10001: warning; only parameters are inspected, so fields and properties are found through
/// the fix rather than reported.
/// </summary>
public class LoggerInterfaceAnalyzerOptions : AbstractAnalyzerOptions
{
    protected override string Category => "Norrador.Logger";

    protected override string Title => "Требуется заменить Serilog.ILogger на Microsoft абстракцию ILogger";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
        SyntaxKind.Parameter
    };

    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
    
    public override string DiagnosticId => "NORRADOR10001";
}
