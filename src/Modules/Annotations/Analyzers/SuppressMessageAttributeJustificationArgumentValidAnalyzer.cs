/*
 * Declares a warning analyzer, NORRADOR01005, for the Justification argument's value, with
 * SuppressMessageAttributeJustificationArgumentValidParser deciding which declarations to report.
 * It applies to types, properties and methods in all projects, test projects included. Diagnostics
 * point at the declaration name, or at the whole declaration when no identifier location exists.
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
    public class SuppressMessageAttributeJustificationArgumentValidAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<SuppressMessageAttributeJustificationArgumentValidParser, SuppressMessageAttributeJustificationArgumentValidAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <summary>
        /// The identifier location keeps the marker short; Location.None triggers the fallback to
        /// node.GetLocation().
        /// </summary>
        protected override Location GetLocation(SyntaxNode node)
        {
            var location = node.GetNodeIdentifier().GetLocation();
            return location == Location.None ? node.GetLocation() : location;
        }
    }

    public class SuppressMessageAttributeJustificationArgumentValidAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";
        protected override string Title => "Аргумент Justification у атрибута SuppressMessage должен иметь корректное строковое значение";

        /// <summary>
        /// Fields and constructors are absent here, as in the sibling SuppressMessage analyzers.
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
        /// Reported as a warning.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR01005";
    }
}
