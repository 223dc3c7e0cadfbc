/*
 * Offers the NORRADOR04004 fix. For a reported parameter it returns
 * AddCancellationTokenParameterAttributeCodeAction, built from the document, that parameter and a
 * fixed title, and that action makes the attribute edit.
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
    /// Fix for NORRADOR04004, which adds the EnumeratorCancellation attribute to the reported
    /// parameter.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class AddCancellationTokenParameterAttributeCodeFix : NorradorAbstractCodeFixProvider<ParameterSyntax>
    {
        private const string Title = "Добавить атрибут EnumeratorCancellation";

        /// <summary>
        /// Obsolete with error set to true makes any direct construction in source a compile error,
        /// so MEF composition is the way to get an instance.
        /// </summary>
        [ImportingConstructor]
        [Obsolete(
            "This exported object must be obtained through the MEF export provider.",
            true)]
        public AddCancellationTokenParameterAttributeCodeFix()
        {
        }

        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR04004");

        /// <summary>
        /// The diagnostic argument is not used, since the parameter node alone identifies what to
        /// edit.
        /// </summary>
        protected override CodeAction CreateCodeAction(Document document, ParameterSyntax node, Diagnostic diagnostic) =>
            new AddCancellationTokenParameterAttributeCodeAction(document, node, Title);
    }
}
