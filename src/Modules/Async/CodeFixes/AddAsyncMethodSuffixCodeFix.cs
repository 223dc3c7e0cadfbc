/*
 * Offers a rename fix for methods reported under NORRADOR03001. It passes the reported method
 * declaration to AddAsyncMethodsSuffixCodeAction, with a title that names the new method.
 */
using System;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.Async.CodeActions;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.Async.CodeFixes
{
    /// <summary>
    /// Fix for NORRADOR03001. The title appends the suffix to the current name, so Load is offered
    /// as LoadAsync.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class AddAsyncMethodSuffixCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        /// <summary>
        /// Obsolete with error set to true turns any direct new of this class into a compile error,
        /// so instances come only through MEF composition, which uses this constructor.
        /// </summary>
        [ImportingConstructor]
        [Obsolete(
            "This exported object must be obtained through the MEF export provider.",
            true)]
        public AddAsyncMethodSuffixCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR03001");

        protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic)
        {
            // ValueText drops a verbatim prefix, so a method declared as @Load still yields a
            // title ending in LoadAsync.
            var title = "Переименовать метод в " + node.Identifier.ValueText + "Async";
            return new AddAsyncMethodsSuffixCodeAction(document, node, title);
        }
    }
}
