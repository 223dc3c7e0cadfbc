/*
 * Fixes NORRADOR13005 on method declarations by returning an AddReturnsTagCodeAction. That action
 * receives the document, the method, Title and a DocumentationTextProvider wrapping the current
 * diagnostic.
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
/// Adds a returns tag to a method for NORRADOR13005.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddReturnsTagCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
{
    private const string Title = "Добавить тег returns";

    /// <summary>
    /// The error-level Obsolete attribute blocks hand-written construction, so only MEF composition
    /// through ImportingConstructor creates this provider.
    /// </summary>
    [System.Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    [ImportingConstructor]
    public AddReturnsTagCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13005");

    protected override CodeAction CreateCodeAction(
        Document document,
        MethodDeclarationSyntax node,
        Diagnostic diagnostic)
    {
        // The provider wraps this diagnostic instance, so the returns text it supplies is tied to
        // it.
        return new AddReturnsTagCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
    }
}
