/*
 * Exports a shared C# code fix for diagnostic NORRADOR07004, which is raised on a domain model
 * property that has no initialization method. CreateCodeAction takes the flagged
 * PropertyDeclarationSyntax from the base provider. It builds a
 * DomainModelPropertyInitializerCodeAction, adding a DocumentationTextProvider made from the
 * diagnostic.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.DDD.CodeActions;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using Norrador.Core.Analyzers.Services;
using System;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeFixes
{
    /// <summary>
    /// Исправление для парсера <see cref="DomainModelsPropertyInitializerParser"/>
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class DomainModelPropertyInitializerCodeFix : NorradorAbstractCodeFixProvider<PropertyDeclarationSyntax>
    {
        /// <summary>
        /// Title shown for the fix, passed to the action as its last argument.
        /// </summary>
        private const string Title = "Добавить метод инициализации свойства";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelPropertyInitializerCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR07004");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document, PropertyDeclarationSyntax node, Diagnostic diagnostic)
        {
            // As in the Create-method fix, the diagnostic is wrapped in a
            // DocumentationTextProvider so that the action receives text derived from it.
            return new DomainModelPropertyInitializerCodeAction(document,
                node,
                new DocumentationTextProvider(diagnostic),
                Title);
        }
    }
}
