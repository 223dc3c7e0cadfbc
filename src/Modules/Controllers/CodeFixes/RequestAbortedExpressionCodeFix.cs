/*
 * Registers a code fix through MEF for diagnostic NORRADOR06005. For the method declaration that
 * the generic base provider locates, it offers RequestAbortedExpressionCodeAction under a fixed
 * title about passing a CancellationToken instead of HttpContext.RequestAborted.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Controllers.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeFixes
{
  [
    ExportCodeFixProvider(LanguageNames.CSharp),
    Shared
  ]
  public class RequestAbortedExpressionCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
  {
    private const string Title = "Передавать CancellationToken вместо HttpContext.RequestAborted";

    /// <summary>
    /// Marking the parameterless constructor obsolete as an error means only MEF, through
    /// ImportingConstructor, can create this provider.
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
    public RequestAbortedExpressionCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR06005");

    // ReSharper disable once InconsistentNaming
    protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic) => new RequestAbortedExpressionCodeAction(document, node, Title);
  }
}
