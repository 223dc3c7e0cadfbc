/*
 * Fixes NORRADOR13009 on a parameter node. CreateCodeAction pairs the document and the parameter
 * with a DocumentationTextProvider built from the diagnostic, then hands all three, plus Title, to
 * AddParamTagCodeAction.
 */
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes;

/// <summary>
/// Adds a missing param tag for NORRADOR13009, with text taken from the diagnostic.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddParamTagCodeFix : NorradorAbstractCodeFixProvider<ParameterSyntax>
{
    private const string Title = "Добавить тег param для параметра метода";

    [System.Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    [ImportingConstructor]
    public AddParamTagCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13009");

    protected override CodeAction CreateCodeAction(
        Document document,
        ParameterSyntax node,
        Diagnostic diagnostic)
    {
        // A new provider is created on each call, so the text it offers comes from the diagnostic
        // being fixed rather than from shared state.
        return new AddParamTagCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
    }
}
