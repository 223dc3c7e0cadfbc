/*
 * Handles two diagnostic ids with one provider. For either NORRADOR13008 or NORRADOR13011 on a
 * member declaration, CreateCodeAction returns an AddSummaryTagCodeAction built from the document,
 * the member, a DocumentationTextProvider over the diagnostic, and Title.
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
/// Replaces inheritdoc with summary for both NORRADOR13008 and NORRADOR13011, so one action has to
/// handle either diagnostic.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddSummaryTagCodeFix : NorradorAbstractCodeFixProvider<MemberDeclarationSyntax>
{
    private const string Title = "Заменить тег inheritdoc на тег summary";

    [System.Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    [ImportingConstructor]
    public AddSummaryTagCodeFix()
    {
    }

    /// <summary>
    /// Both ids must stay listed: removing one stops this fix from being offered for that
    /// diagnostic, even though the action built is the same for each.
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13008", "NORRADOR13011");

    protected override CodeAction CreateCodeAction(
        Document document,
        MemberDeclarationSyntax node,
        Diagnostic diagnostic)
    {
        return new AddSummaryTagCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
    }
}
