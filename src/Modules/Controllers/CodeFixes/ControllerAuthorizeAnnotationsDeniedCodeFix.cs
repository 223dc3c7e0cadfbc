/*
 * Offers a single fix for diagnostic NORRADOR06008 on a class declaration. The class node and a
 * fixed title are handed to ControllerAuthorizeAnnotationsDeniedCodeAction, which performs the
 * edit; this provider only connects the diagnostic ID to that action.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Controllers.CodeActions;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeFixes
{
    /// <inheritdoc />
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class ControllerAuthorizeAnnotationsDeniedCodeFix : NorradorAbstractCodeFixProvider<ClassDeclarationSyntax>
    {
        /// <summary>
        /// This title is shared by every action the provider creates, and its text describes
        /// removing an authorization attribute.
        /// </summary>
        private const string Title = "Удалить атрибут авторизации";

        /// <inheritdoc />
        [ImportingConstructor, Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ControllerAuthorizeAnnotationsDeniedCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create("NORRADOR06008");

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document, ClassDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The diagnostic is not read, so every NORRADOR06008 reported on a class yields the
            // same action.
            return new ControllerAuthorizeAnnotationsDeniedCodeAction(document, node, Title);
        }
    }
}
