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
/// Добавляет аргумент Justification в атрибут SuppressMessage
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
[UsedImplicitly]
public class AddAttributeJustificationArgumentCodeFix : NorradorAbstractCodeFixProvider<AttributeSyntax>
{
    /// <summary>
    /// Fixes NORRADOR01004, the missing-Justification diagnostic; an empty Justification does not
    /// appear among the fixable IDs here.
    /// </summary>
    private const string Title = "Добавить аргумент Justification";

    /// <summary>
    /// Нельзя использовать
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public AddAttributeJustificationArgumentCodeFix()
    {
    }

    /// <summary>
    /// Коды диагностик, которые могут исправить данное исправление
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create(
        "NORRADOR01004");

    /// <inheritdoc />
    protected override CodeAction CreateCodeAction(Document document, AttributeSyntax node, Diagnostic diagnostic)
        => new AddSuppressMessageAttributeJustificationArgumentCodeAction(document, node, Title);
}
