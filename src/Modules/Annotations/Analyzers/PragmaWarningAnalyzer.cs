using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers;

namespace Norrador.Core.Analyzers.Modules.Annotations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class PragmaWarningAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<PragmaWarningParser, PragmaWarningAnalyzerOptions>
    {
        /// <summary>
        /// Test projects are skipped, so the directive is not reported there.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class PragmaWarningAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";

        protected override string Title => "[!] Директиву #pragma warning требуется заменить на SuppressMessage";

        /// <summary>
        /// Enum declarations are not in this list, so the parser is never invoked for them.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.ClassDeclaration,
            SyntaxKind.InterfaceDeclaration,
            SyntaxKind.StructDeclaration,
            SyntaxKind.RecordDeclaration,
            SyntaxKind.FieldDeclaration,
            SyntaxKind.PropertyDeclaration,
            SyntaxKind.ConstructorDeclaration,
            SyntaxKind.MethodDeclaration
        };

        /// <summary>
        /// Reported as a warning.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => "NORRADOR01006";
    }
}
