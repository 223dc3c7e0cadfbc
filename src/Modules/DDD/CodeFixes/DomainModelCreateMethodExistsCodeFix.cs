/*
 * Exports a shared C# code fix for diagnostic NORRADOR07003, which is raised on a domain model
 * type that lacks a Create method. CreateCodeAction receives the flagged TypeDeclarationSyntax
 * from the base provider. It returns a DomainModelCreateMethodExistsCodeAction that also gets a
 * documentation text source built from the diagnostic.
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
    /// Исправление для парсера <see cref="DomainModelCreateMethodExistsParser"/>
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class DomainModelCreateMethodExistsCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
    {
        /// <summary>
        /// Title shown for the fix, passed to the action as its last argument.
        /// </summary>
        private const string Title = "Добавить метод Create";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelCreateMethodExistsCodeFix()
        {
        }
        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR07003");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document,
            TypeDeclarationSyntax node,
            Diagnostic diagnostic)
        {
            // Unlike the constructor fixes, this fix forwards the diagnostic, wrapped in a
            // DocumentationTextProvider, so the action can draw text from it.
            return new DomainModelCreateMethodExistsCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
        }
    }
}
