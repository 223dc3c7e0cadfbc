/*
 * Declares a warning analyzer, NORRADOR01001, that the generic base runs with
 * UsedImplicitlyAttributeExistParser on class declarations. Test projects are excluded. The
 * matching rule belongs to the parser.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Annotations.Parsers;

namespace Norrador.Core.Analyzers.Modules.Annotations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class UsedImplicitlyAttributeExistAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<UsedImplicitlyAttributeExistParser, UsedImplicitlyAttributeExistAnalyzerOptions>
    {
        /// <summary>
        /// Only non-test projects are analyzed.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    public class UsedImplicitlyAttributeExistAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Annotations";
        protected override string Title => "Требуется добавить атрибут UsedImplicitly";

        /// <summary>
        /// Records, structs and interfaces are not registered, so only classes are checked.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.ClassDeclaration
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR01001";
    }
}
