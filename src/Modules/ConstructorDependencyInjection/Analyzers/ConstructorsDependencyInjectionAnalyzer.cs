/*
 * Wires ConstructorsDependencyInjectionParser and its options into the generic syntax-node
 * analyzer base. It raises NORRADOR05002 in non-test projects where a parameter type could be a
 * base type. The parser decides which parameters qualify; the analyzer only places the warning.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class ConstructorsDependencyInjectionAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<ConstructorsDependencyInjectionParser, ConstructorsDependencyInjectionAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// The cast relies on SyntaxKinds listing only Parameter. The location is the type's span,
        /// so the warning marks the parameter's type rather than its name.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node) => ((ParameterSyntax)node).Type!.GetLocation();
    }

    /// <summary>
    /// Descriptor settings for NORRADOR05002. Every parameter node is passed to the parser.
    /// </summary>
    public class ConstructorsDependencyInjectionAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DependencyInjection";

        protected override string Title => "Возможно использование базового типа";

        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.Parameter };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => nameof(DiagnosticIds.NORRADOR05002);
    }
}
