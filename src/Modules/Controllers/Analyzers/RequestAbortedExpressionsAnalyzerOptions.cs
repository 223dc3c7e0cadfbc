/*
 * Settings for warning NORRADOR06005 in category Norrador.Controllers, raised from method
 * declarations. Its Russian title asks to pass a CancellationToken instead of
 * HttpContext.RequestAborted in async controller methods.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Controllers.Analyzers
{
    public class RequestAbortedExpressionsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Controllers";
        protected override string Title => "Следует заменить передачу HttpContext.RequestAborted в асинхронном методе контроллера на передачу CancellationToken";
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> {SyntaxKind.MethodDeclaration};
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR06005";
    }
}
