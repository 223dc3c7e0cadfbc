/*
 * Reports the invocations picked by the parser and options given to its generic base, on non-test
 * projects only. It is active only when the compilation contains the factory type named below.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Linq.Parsers;

namespace Norrador.Core.Analyzers.Modules.Linq.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class LinqExpressionsPredicateAnalyzer :
        AbstractSyntaxNodeDiagnosticAnalyzer<LinqExpressionsPredicateParser,
            LinqExpressionsPredicateAnalyzerOptions>
    {
        /// <summary>
        /// Full metadata name that HasExpectedPackages looks up; it returns false when this type is
        /// absent from the compilation.
        /// </summary>
        private const string PredicateBuilderFactoryFullName = "Norrador.Core.PredicateBuilder.INorradorPredicateBuilderFactory";

        /// <summary>
        /// Projects recognised as test projects are skipped.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        protected override bool HasExpectedPackages(Microsoft.CodeAnalysis.Compilation compilation) =>
            TypeExistInCompilation(compilation, PredicateBuilderFactoryFullName);
    }
}
