/*
 * Code fix provider for NORRADOR15005, the id that MemoryCacheAnalyzerOptions assigns, which
 * offers MemoryCacheCodeAction under one fixed title. It is generic over ParameterSyntax, so
 * CreateCodeAction receives a parameter declaration and passes it on with the document.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Types.CodeActions;
using System;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.Types.CodeFixes
{
    /// <summary>
    /// Создает фикс, который заменяет использование <see cref="IMemoryCache"/> на использование <see cref="INorradorMemoryCache"/>
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class MemoryCacheCodeFix
        : NorradorAbstractCodeFixProvider<ParameterSyntax>
    {
        private const string Title = "Заменить использование IMemoryCache на INorradorMemoryCache";

        /// <summary>
        /// MEF creates the provider through this constructor; Obsolete with error set to true makes
        /// any direct call in code a compile error.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public MemoryCacheCodeFix()
        {
        }

        /// <inheritdoc cref="CodeFixProvider.FixableDiagnosticIds" />
        public override ImmutableArray<string> FixableDiagnosticIds
            => ImmutableArray.Create("NORRADOR15005");

        /// <inheritdoc cref="NorradorAbstractCodeFixProvider{TNode}.CreateCodeAction" />
        protected override CodeAction CreateCodeAction(
            Document document,
            ParameterSyntax node,
            Diagnostic diagnostic) =>
            new MemoryCacheCodeAction(document, node, Title);
    }
}
