/*
 * Declares a warning analyzer, NORRADOR01004, that runs
 * SuppressMessageAttributeJustificationArgumentExistParser over type, property and method
 * declarations in every project. The generic base supplies registration and reporting, and the
 * parser decides which nodes to report. The location override narrows the reported span to the
 * declaration's identifier.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers;

namespace Norrador.Core.Analyzers.Modules.Annotations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class SuppressMessageAttributeJustificationArgumentExistAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<SuppressMessageAttributeJustificationArgumentExistParser, SuppressMessageAttributeJustificationArgumentExistAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <summary>
        /// Uses the identifier token's location, e.g. the type name in "class Foo", and falls back
        /// to the full node span when that location is Location.None.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node)
        {
            var location = node.GetNodeIdentifier().GetLocation();
            return location == Location.None ? node.GetLocation() : location;
        }
    }

    public class SuppressMessageAttributeJustificationArgumentExistAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";
        protected override string Title => "Атрибут SuppressMessage должен иметь аргумент Justification, описывающий причину его использования";

        /// <summary>
        /// This set is the same six kinds used by the other SuppressMessage analyzers, so the three
        /// checks cover the same declarations.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.ClassDeclaration,
            SyntaxKind.InterfaceDeclaration,
            SyntaxKind.RecordDeclaration,
            SyntaxKind.StructDeclaration,
            SyntaxKind.PropertyDeclaration,
            SyntaxKind.MethodDeclaration,
        };

        /// <summary>
        /// Warning severity, in contrast to the Info level of NORRADOR01003.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR01004";
    }
}
