using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.AsNoTracking.Analyzers;

/// <inheritdoc />
public class AsNoTrackingAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.Database";

    /// <inheritdoc />
    protected override string Title => "Вызов AsNoTracking, при использовании Include, является неоптимальным";

    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [SyntaxKind.InvocationExpression];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR02003";
}
