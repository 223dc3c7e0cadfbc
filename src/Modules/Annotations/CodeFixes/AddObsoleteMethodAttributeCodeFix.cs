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
/// Исправление, добавляющее аннотацию <see cref="ObsoleteAttribute"/> к методам, помеченным атрибутом <see cref="ObsoleteAttribute"/>
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
[UsedImplicitly]
public class AddObsoleteMethodAttributeCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
{
    /// <summary>
    /// Fixes NORRADOR01002, raised for a method whose overridden or implemented definition is
    /// obsolete while the method itself is not.
    /// </summary>
    private const string Title = "Добавить атрибут Obsolete";

    /// <summary>
    /// Нельзя использовать
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public AddObsoleteMethodAttributeCodeFix()
    {
    }
    
    /// <summary>
    /// Коды диагностик, которые могут исправить данное исправление
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR01002");

    /// <inheritdoc />
    protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic)
        => new AddObsoleteAttributeCodeAction(document, node, Title);
}
