using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes
{
    /// <summary>
    /// Провайдер исправлений кода для удаления лишних returns-тегов.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class RemoveReturnsTagCodeFix : Abstractions.CodeFixes.NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        /// <summary>
        /// This text is both the menu title and the equivalence key of the created action.
        /// </summary>
        private const string Title = "Удалить тег returns";

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveReturnsTagCodeFix"/> class.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public RemoveReturnsTagCodeFix()
        {
        }

        /// <summary>
        /// Gets will return ID's of diagnostics you want to fix, this Id must appear in ReportDiagnostic.Create.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13006");

        /// <summary>
        /// Создает действие для дальнейшей обработки выявленного элемента кода.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="node">Элемент кода.</param>
        /// <param name="diagnostic">Диагностика.</param>
        /// <returns>Действие для дальнейшей обработки выявленного элемента кода.</returns>
        protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic)
        {
            // Only method declarations reach here, since the base provider is typed to
            // MethodDeclarationSyntax.
            return new RemoveReturnsTagCodeAction(document, node, Title);
        }
    }
}
