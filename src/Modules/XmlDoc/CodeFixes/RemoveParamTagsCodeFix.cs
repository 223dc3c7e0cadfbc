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
    /// Провайдер исправлений кода для удаления ненужных param-тегов.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class RemoveParamTagsCodeFix : Abstractions.CodeFixes.NorradorAbstractCodeFixProvider<MemberDeclarationSyntax>
    {
        /// <summary>
        /// Passed as the action title, which the action also uses as its equivalence key; changing
        /// it changes how fix-all batches these fixes.
        /// </summary>
        private const string Title = "Удалить теги param, не соответствующие параметрам";

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveParamTagsCodeFix"/> class.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public RemoveParamTagsCodeFix()
        {
        }

        /// <summary>
        /// Gets will return ID's of diagnostics you want to fix, this Id must appear in ReportDiagnostic.Create.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13010");

        /// <summary>
        /// Создать действие кода.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="node">Элемент.</param>
        /// <param name="diagnostic">Диагностика.</param>
        /// <returns>Действие кода.</returns>
        protected override CodeAction CreateCodeAction(Document document, MemberDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The diagnostic is not passed on; the action decides which param tags to drop from
            // the member alone.
            return new RemoveParamTagsCodeAction(document, node, Title);
        }
    }
}
