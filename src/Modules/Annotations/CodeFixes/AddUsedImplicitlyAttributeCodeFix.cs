/*
 * Offers a code fix for diagnostic NORRADOR01001 on a type declaration. CreateCodeAction gets the
 * reported declaration node and wraps it, with the document and a fixed title, in an
 * AddUsedImplicitlyAttributeCodeAction, which does the edit. The provider is a shared MEF export.
 * Its constructor is marked obsolete as an error, so a direct call fails to compile and only the
 * composition host creates it.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Annotations.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Annotations.CodeFixes;

/// <summary>
/// Fixes NORRADOR01001 by adding UsedImplicitly to the reported type declaration.
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
[UsedImplicitly]
public class AddUsedImplicitlyAttributeCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
{
    /// <summary>
    /// Passed to the code action as its title.
    /// </summary>
    private const string Title = "Добавить атрибут UsedImplicitly";

    /// <summary>
    /// Нельзя использовать
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public AddUsedImplicitlyAttributeCodeFix()
    {
    }
    
    /// <summary>
    /// Коды диагностик, которые могут исправить данное исправление
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR01001");

    /// <inheritdoc />
    protected override CodeAction CreateCodeAction(Document document, TypeDeclarationSyntax node, Diagnostic diagnostic)
        => new AddUsedImplicitlyAttributeCodeAction(document, node, Title);
}
