/*
 * Registers the missing-interface-member check for non-test projects only, by wiring its parser
 * and options into the shared syntax-node analyzer base.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.InterfaceImplementations.Parsers;

namespace Norrador.Core.Analyzers.Modules.InterfaceImplementations.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class InterfaceImplementationsAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<InterfaceImplementationsParser,InterfaceImplementationsAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }
}
