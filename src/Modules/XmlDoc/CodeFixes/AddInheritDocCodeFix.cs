/*
 * Registers a code fix for NORRADOR13015 on member declarations: CreateCodeAction wraps the
 * document and the member in an AddInheritDocCodeAction titled with Title. The diagnostic argument
 * itself is not read.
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
/// Offers replacing summary with inheritdoc for NORRADOR13015.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddInheritDocCodeFix : NorradorAbstractCodeFixProvider<MemberDeclarationSyntax>
{
    private const string Title = "Заменить summary на inheritdoc";

    /// <summary>
    /// Passing true to Obsolete makes any direct call to this constructor a compile error, while
    /// MEF still builds the instance through ImportingConstructor.
    /// </summary>
    [System.Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    [ImportingConstructor]
    public AddInheritDocCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13015");

    protected override CodeAction CreateCodeAction(
        Document document,
        MemberDeclarationSyntax node,
        Diagnostic diagnostic)
    {
        return new AddInheritDocCodeAction(document, node, Title);
    }
}
