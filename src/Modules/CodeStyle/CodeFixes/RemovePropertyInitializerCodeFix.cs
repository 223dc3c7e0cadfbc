/*
 * MEF-exported fix provider that offers RemovePropertyInitializerCodeAction for NORRADOR03007
 * diagnostics, typed to property declarations.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.CodeStyle.CodeActions;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.CodeFixes
{
    /// <summary>
    /// Fix for NORRADOR03007 that strips the initializer from a property declaration.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class RemovePropertyInitializerCodeFix : NorradorAbstractCodeFixProvider<PropertyDeclarationSyntax>
    {
        /// <summary>
        /// Serves as the action's title and, through the action's EquivalenceKey, groups identical
        /// fixes.
        /// </summary>
        private const string Title = "Удалить инициализацию свойства";

        /// <summary>
        /// The error-level Obsolete attribute blocks direct construction in code; MEF still calls
        /// the constructor through ImportingConstructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public RemovePropertyInitializerCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create(
            nameof(DiagnosticIds.NORRADOR03007));

        /// <summary>
        /// The node already arrives typed as a property declaration, so the action can rebuild it
        /// without a cast.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, PropertyDeclarationSyntax node, Diagnostic diagnostic)
            => new RemovePropertyInitializerCodeAction(document, node, Title);
    }
}
