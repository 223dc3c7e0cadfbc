/*
 * Configures NORRADOR10002, a Norrador.Logger warning whose Russian title asks for a log-level
 * check to be added. The single listed kind means LoggerUsageParser is offered expression
 * statements and no other node type.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Logger.Analyzers;

/// <summary>
/// NORRADOR10002: warning raised on expression statements, which are the whole log call statements.
/// </summary>
public class LoggerUsageAnalyzerOptions : AbstractAnalyzerOptions
{
    protected override string Category => "Norrador.Logger";

    protected override string Title => "Требуется добавить проверку уровня логирования";

    public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
    {
        SyntaxKind.ExpressionStatement
    };

    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    public override string DiagnosticId => "NORRADOR10002";
}
