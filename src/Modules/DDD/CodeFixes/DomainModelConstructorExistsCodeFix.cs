/*
 * Registers, through the MEF export attributes, a shared C# code fix for diagnostic NORRADOR07001,
 * which is raised on a domain model type. The base provider hands the flagged
 * TypeDeclarationSyntax to CreateCodeAction, which wraps it, with the document, in a
 * DomainModelConstructorExistsCodeAction under a title offering to add a private constructor.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.DDD.CodeActions;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using System;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeFixes
{
    /// <summary>
    /// Исправление для парсера <see cref="DomainModelConstructorExistsParser"/>
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class DomainModelConstructorExistsCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
    {
        /// <summary>
        /// Title shown for the fix; it is passed to the code action unchanged.
        /// </summary>
        private const string Title = "Добавить приватный конструктор";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelConstructorExistsCodeFix()
        {
        }
        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR07001");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document,
            TypeDeclarationSyntax node,
            Diagnostic diagnostic)
        {
            // Only the document, the flagged type and the title reach the action; the diagnostic's
            // data is not passed on.
            return new DomainModelConstructorExistsCodeAction(document, node, Title);
        }
    }
}
