/*
 * Offers a code fix for NORRADOR02003 on an invocation expression. CreateCodeAction wraps the
 * document, the reported invocation and a fixed title in an AsNoTrackingChangeCodeAction, which
 * swaps AsNoTracking for AsNoTrackingWithIdentityResolution when applied. The provider is a shared
 * MEF export, and its constructor is marked obsolete as an error, so only the composition host
 * creates it.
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
using Norrador.Core.Analyzers.Modules.AsNoTracking.CodeActions;

namespace Norrador.Core.Analyzers.Modules.AsNoTracking.CodeFixes;

/// <summary>
/// Предоставлет исправление для вызова AsNoTracking
/// </summary>
[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
[UsedImplicitly]
public class ChangeAsNoTrackingInvocationCodeFix : NorradorAbstractCodeFixProvider<InvocationExpressionSyntax>
{
    /// <summary>
    /// This text also becomes the action's EquivalenceKey. Every instance of this fix therefore
    /// shares one key, which lets fix-all group them.
    /// </summary>
    private const string Title = "Заменить вызов AsNoTracking вызовом AsNoTrackingWithIdentityResolution";

    /// <summary>
    /// Нельзя использовать
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public ChangeAsNoTrackingInvocationCodeFix()
    {
    }

    /// <summary>
    /// Коды диагностик, которые могут исправить данное исправление
    /// </summary>
    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create(
        "NORRADOR02003");

    /// <inheritdoc />
    protected override CodeAction CreateCodeAction(Document document, InvocationExpressionSyntax node, Diagnostic diagnostic)
        => new AsNoTrackingChangeCodeAction(document, node, Title);
}
