/*
 * Declares an informational analyzer, NORRADOR01003, that uses SuppressMessageAttributeParser to
 * decide on types, properties and methods. The override moves the diagnostic from the whole
 * declaration onto its identifier. Test projects are included.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
#pragma warning disable IDE0055
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers;
#pragma warning restore IDE0055

namespace Norrador.Core.Analyzers.Modules.Annotations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class SuppressMessageAttributeAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<SuppressMessageAttributeParser, SuppressMessageAttributeAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        /// <summary>
        /// Places the diagnostic on the declaration's name, e.g. on "Foo" in "public void Foo()",
        /// so that attributes and body are not underlined. When GetNodeIdentifier yields a token
        /// with no location, the method falls back to the whole node.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node)
        {
            var location = node.GetNodeIdentifier().GetLocation();
            return location == Location.None ? node.GetLocation() : location;
        }
    }

    public class SuppressMessageAttributeAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";

        protected override string Title => "[!] Проверить исправление заглушения предупреждения";

        /// <summary>
        /// Fields and constructors are not listed, so attributes on them are never checked by this
        /// analyzer.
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
        /// Info severity raises a notice for review rather than a build warning.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;

        public override string DiagnosticId => "NORRADOR01003";
    }
}
