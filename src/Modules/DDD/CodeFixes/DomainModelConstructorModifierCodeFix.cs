/*
 * Exports a shared C# code fix for diagnostic NORRADOR07002, which is raised on a domain model
 * constructor. The base provider supplies the flagged ConstructorDeclarationSyntax to
 * CreateCodeAction. CreateCodeAction wraps that node and the document in a
 * DomainModelConstructorModifierCodeAction, under a title offering to make the constructor
 * private.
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
    /// Исправление для парсера <see cref="DomainModelConstructorModifierParser"/>
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class DomainModelConstructorModifierCodeFix : NorradorAbstractCodeFixProvider<ConstructorDeclarationSyntax>
    {
        /// <summary>
        /// Title shown for the fix; it is handed to the code action unchanged.
        /// </summary>
        private const string Title = "Сделать конструктор приватным";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelConstructorModifierCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR07002");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document, ConstructorDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The action works only from the document and the constructor node; nothing from the
            // diagnostic is forwarded.
            return new DomainModelConstructorModifierCodeAction(document, node, Title);
        }
    }
}
