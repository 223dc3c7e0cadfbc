/*
 * Offers a code fix for diagnostic NORRADOR12007 on a class declaration. It wraps the class and
 * its document into an AddTestCaseCollectorAttributeCodeAction, with a title asking to add the
 * GenerateTestCaseCollector attribute.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.TestCaseCollector.CodeActions;

namespace Norrador.Core.Analyzers.Modules.TestCaseCollector.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class AddTestCaseCollectorAttributeCodeFix : NorradorAbstractCodeFixProvider<ClassDeclarationSyntax>
    {
        private const string Title = "Добавить атрибут GenerateTestCaseCollector";

        /// <summary>
        /// MEF creates the shared instance through this constructor, and the Obsolete error flag
        /// makes any direct call fail to compile.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public AddTestCaseCollectorAttributeCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR12007");

        /// <summary>
        /// The diagnostic is not consulted, so the class node alone decides the edit.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, ClassDeclarationSyntax node,
            Diagnostic diagnostic) => new AddTestCaseCollectorAttributeCodeAction(document, node, Title);
    }
}
