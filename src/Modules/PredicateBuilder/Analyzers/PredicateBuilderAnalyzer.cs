/*
 * Registers a C# syntax-node analyzer whose parser and options types are given to the shared base
 * as generic arguments. It runs on every project kind, but HasExpectedPackages is true only when
 * the compilation holds the predicate builder interface.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class
        PredicateBuilderAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<PredicateBuilderParser,
            PredicateBuilderAnalyzerOptions>
    {
        /// <summary>
        /// Metadata name with the `1 arity suffix, so it matches the generic interface that has one
        /// type parameter.
        /// </summary>
        private const string PredicateBuilderFullName = "Norrador.Core.PredicateBuilder.INorradorPredicateBuilder`1";

        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        protected override bool HasExpectedPackages(Compilation compilation) =>
            TypeExistInCompilation(compilation, PredicateBuilderFullName);
    }
}
