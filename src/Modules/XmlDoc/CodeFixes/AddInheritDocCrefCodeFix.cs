/*
 * Registers the NORRADOR13007 fix for type declarations: CreateCodeAction builds an
 * AddInheritDocCrefCodeAction over the document and the type node, ignoring the diagnostic's
 * contents.
 */
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes;

/// <summary>
/// Adds a cref to an inheritdoc tag on a type declaration for NORRADOR13007.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddInheritDocCrefCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
{
    /// <summary>
    /// Passed unchanged to the code action as its title.
    /// </summary>
    private const string Title = "Добавить тегу inheritdoc атрибут cref";

    [System.Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    [ImportingConstructor]
    public AddInheritDocCrefCodeFix()
    {
    }

    /// <summary>
    /// Roslyn offers this provider only for diagnostics whose id appears here, so the id must match
    /// the one the analyzer reports.
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13007");

    protected override CodeAction CreateCodeAction(
        Document document,
        TypeDeclarationSyntax node,
        Diagnostic diagnostic)
    {
        return new AddInheritDocCrefCodeAction(document, node, Title);
    }
}
