/*
 * Offers a code action for diagnostic NORRADOR05002. For the parameter node the diagnostic points
 * at, CreateCodeAction builds a ConstructorsDependencyInjectionCodeAction that carries the
 * document, that node and the Russian title string below. The class is exported as a shared C#
 * code fix provider.
 */
using System;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.CodeActions;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.CodeFixes
{
    [ExportCodeFixProvider(LanguageNames.CSharp)]
    [Shared]
    public class ConstructorsDependencyInjectionCodeFix : NorradorAbstractCodeFixProvider<ParameterSyntax>
    {
        private const string Title = "Использовать базовый тип";

        /// <summary>
        /// MEF composition needs this parameterless importing constructor. Marking it Obsolete with
        /// error set to true makes any direct new of the class a compile error.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ConstructorsDependencyInjectionCodeFix()
        {
        }

        public override System.Collections.Immutable.ImmutableArray<string> FixableDiagnosticIds => System.Collections.Immutable.ImmutableArray.Create("NORRADOR05002");

        protected override CodeAction CreateCodeAction(Document document, ParameterSyntax node, Diagnostic diagnostic) => new ConstructorsDependencyInjectionCodeAction(document, node, Title);
    }
}
