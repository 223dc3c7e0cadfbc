using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes
{
    /// <summary>
    /// Провайдер исправлений кода для документирования XMLDOC-тегами.
    /// </summary>
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class XmlDocCodeFix : Abstractions.CodeFixes.NorradorAbstractCodeFixProvider<BaseTypeDeclarationSyntax>
    {
        /// <summary>
        /// Shown as the fix title and reused as the equivalence key, so all fixes with this title
        /// are grouped together.
        /// </summary>
        private const string Title = "Добавить XMLDOC к типу и ко всем его публичным членам";

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDocCodeFix"/> class.
        /// </summary>
        [ImportingConstructor]
        [Obsolete("This exported object must be obtained through the MEF export provider.", error: true)]
        public XmlDocCodeFix()
        {
        }

        /// <summary>
        /// Gets will return ID's of diagnostics you want to fix, this Id must appear in ReportDiagnostic.Create.
        /// </summary>
        public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR13001");

        /// <summary>
        /// Создает действие для дальнейшей обработки выявленного элемента кода.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="node">Элемент кода.</param>
        /// <param name="diagnostic">Диагностика.</param>
        /// <returns>Действие для дальнейшей обработки выявленного элемента кода.</returns>
        protected override CodeAction CreateCodeAction(Document document, BaseTypeDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The node is a type declaration; the action documents the type and its members with
            // texts from a provider bound to this diagnostic.
            return new AddXmlDocCodeAction(document, node, new DocumentationTextProvider(diagnostic), Title);
        }
    }
}
