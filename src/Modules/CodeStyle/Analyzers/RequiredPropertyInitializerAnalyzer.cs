/*
 * Wires RequiredPropertyInitializerParser and its options into the generic syntax-node analyzer
 * base to raise NORRADOR03007.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeStyle.Parsers;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class RequiredPropertyInitializerAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<RequiredPropertyInitializerParser, RequiredPropertyInitializerAnalyzerOptions>
    {
        /// <summary>
        /// Runs in test projects as well as production ones.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;
    }

    /// <summary>
    /// Descriptor settings for NORRADOR03007. Every property declaration is passed to the analyzer.
    /// </summary>
    public class RequiredPropertyInitializerAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.CodeStyle";

        protected override string Title => "Свойство, помеченное ключевым словом required, не должно иметь инициализатора.";

        /// <summary>
        /// Only the node kind is filtered here; the parser checks for the required modifier and the
        /// initializer.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.PropertyDeclaration };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <summary>
        /// nameof yields the enum member's own name, NORRADOR03007, as the id string, which
        /// RemovePropertyInitializerCodeFix matches in FixableDiagnosticIds.
        /// </summary>
        public override string DiagnosticId => nameof(DiagnosticIds.NORRADOR03007);
    }
}
