/*
 * Exports a shared C# code fix for diagnostic NORRADOR07006, which is raised on a domain model
 * property whose setter is not private. The base provider passes the flagged
 * PropertyDeclarationSyntax to CreateCodeAction. CreateCodeAction wraps it in a
 * DomainModelsPropertyCodeAction under a title offering to make the setter private.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.DDD.CodeActions;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;
using Norrador.Core.Analyzers.Services;
using System;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeFixes
{
    /// <summary>
    /// Исправление для парсера свойств моделей
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class DomainModelPropertyCodeFix : NorradorAbstractCodeFixProvider<PropertyDeclarationSyntax>
    {
        /// <summary>
        /// Title shown for the fix, passed unchanged to the code action.
        /// </summary>
        private const string Title = "Сделать setter приватным";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelPropertyCodeFix()
        {
        }

        ///  <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR07006");

        /// <summary>
        /// The base provider calls this with the property the diagnostic points at.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, PropertyDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The document, the property and the title reach the action; the diagnostic does not.
            return new DomainModelsPropertyCodeAction(document, node, Title);
        }
    }
}
