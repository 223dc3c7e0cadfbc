/*
 * Offers a code fix for each diagnostic id that is a key of
 * EntityIdImplementationAnalyzerOptions.DiagnosticsAndInterfaceNames. For the diagnostic it
 * receives, CreateCodeAction looks up the interface name mapped to that id and builds an
 * EntityIdImplementationCodeAction for the flagged type declaration. The fixable ids and the
 * interface names come from the same dictionary, so one new entry there both registers an id and
 * names its interface.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Types.Analyzers;
using Norrador.Core.Analyzers.Modules.Types.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Types.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class EntityIdImplementationCodeFix : NorradorAbstractCodeFixProvider<TypeDeclarationSyntax>
    {
        /// <summary>
        /// Prefix of the action title ("Inherit from"); the interface name is appended after a
        /// space.
        /// </summary>
        private const string Title = "Унаследовать от";

        /// <summary>
        /// MEF needs this importing constructor; Obsolete with error set to true makes a direct
        /// call to it fail to compile.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public EntityIdImplementationCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create(EntityIdImplementationAnalyzerOptions.DiagnosticsAndInterfaceNames
                .Select(x => x.Key).ToArray());

        protected override CodeAction CreateCodeAction(Document document, TypeDeclarationSyntax node, Diagnostic diagnostic)
        {
            // An id with no entry in the dictionary yields null instead of an action.
            if (!EntityIdImplementationAnalyzerOptions.DiagnosticsAndInterfaceNames
                    .TryGetValue(diagnostic.Id, out var interfaceName))
                return null;

            // For an interface name ICreateDate, the title reads "Унаследовать от ICreateDate".
            var title = $"{Title} {interfaceName}";
            return new EntityIdImplementationCodeAction(document, node, title, interfaceName);
        }
    }
}
