/*
 * Registers, through MEF, a code fix for diagnostic NORRADOR07005 that offers to add a Restore
 * method to the flagged type declaration. Each fix gets a new DocumentationTextProvider built from
 * its diagnostic, which is passed with the node to DomainModelRestoreMethodExistsCodeAction. The
 * parameterless constructor is marked obsolete as an error, so only the export provider creates
 * it.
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
using Norrador.Core.Analyzers.Modules.DDD.CodeActions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeFixes
{
    /// <inheritdoc />
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class DomainModelRestoreMethodExistsCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
    {
        /// <summary>
        /// Passed as the title to every code action this fix creates.
        /// </summary>
        private const string Title = "Добавить метод Restore";

        /// <inheritdoc />
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public DomainModelRestoreMethodExistsCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds
            => ImmutableArray.Create("NORRADOR07005");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(
            Document document,
            [NotNull] TypeDeclarationSyntax node,
            Diagnostic diagnostic)
            => new DomainModelRestoreMethodExistsCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
    }
}
