using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes
{
    /// <summary>
    /// Провайдер исправлений кода для заполнения XMLDOC-тегов.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class FillXmlDocTagsCodeFix : Abstractions.CodeFixes.NorradorAbstractCodeFixProvider<SyntaxNode>
    {
        /// <summary>
        /// The title doubles as the equivalence key in the created action, so fix-all groups only
        /// actions built with this same text.
        /// </summary>
        private const string Title = "Заполнить XMLDOC теги";

        /// <summary>
        /// Initializes a new instance of the <see cref="FillXmlDocTagsCodeFix"/> class.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public FillXmlDocTagsCodeFix()
        {
        }

        /// <summary>
        /// Gets will return ID's of diagnostics you want to fix, this Id must appear in ReportDiagnostic.Create.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create(
            "NORRADOR13013",
            "NORRADOR13012",
            "NORRADOR13014");

        /// <summary>
        /// Создать действие кода.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="node">Элемент.</param>
        /// <param name="diagnostic">Диагностика.</param>
        /// <returns>Действие кода.</returns>
        protected override CodeAction CreateCodeAction(Document document, SyntaxNode node, Diagnostic diagnostic)
        {
            // A new text provider is built per diagnostic, so each fix reads its texts from the
            // diagnostic that produced it.
            return new FillXmlDocTagsCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
        }
    }
}
