/*
 * Declares an analyzer for method declarations with ID NORRADOR01002, category
 * Norrador.Annotations and Warning severity. Both the matching logic and the registration come
 * from the generic base, which uses ObsoleteMethodDefinitionParser and these options. The analyzer
 * itself only limits which projects are analyzed.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers;

namespace Norrador.Core.Analyzers.Modules.Annotations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class ObsoleteMethodDefinitionAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<ObsoleteMethodDefinitionParser, ObsoleteMethodDefinitionAnalyzerOptions>
    {
        /// <summary>
        /// Test projects are excluded from this check.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class ObsoleteMethodDefinitionAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";
        protected override string Title => "Требуется добавить атрибут Obsolete, т.к им помечено определение метода в базовом типе";

        /// <summary>
        /// Only method declarations are handed to the parser.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.MethodDeclaration
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR01002";
    }
}
