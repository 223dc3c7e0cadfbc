/*
 * Pairs a documentation parser with options for a warning on type declarations whose own or whose
 * members' XML documentation is missing. The analyzer runs only for the OnlyNoTestsProjects
 * project kind and places the diagnostic on the type's name. The options supply the category,
 * title, node kinds, severity and identifier.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class XmlDocAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocDocumentationsParser, XmlDocAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// The cast holds only because every kind listed in SyntaxKinds derives from
        /// BaseTypeDeclarationSyntax. Using the identifier token marks just the type name rather
        /// than the whole declaration body.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node) => ((BaseTypeDeclarationSyntax)node).Identifier.GetLocation();
    }

    public class XmlDocAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.XmlDoc";

        protected override string Title => "Отсутствует XMLDOC у типа и/или у его членов";

        /// <summary>
        /// A new array is built on each access. Adding a kind that is not a
        /// BaseTypeDeclarationSyntax would make the cast in GetLocation throw InvalidCastException.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new[]
        {
            SyntaxKind.ClassDeclaration,
            SyntaxKind.InterfaceDeclaration,
            SyntaxKind.StructDeclaration,
            SyntaxKind.RecordDeclaration,
            SyntaxKind.EnumDeclaration,
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR13001";
    }
}
