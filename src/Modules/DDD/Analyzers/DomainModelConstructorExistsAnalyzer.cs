/*
 * Declares analyzer NORRADOR07001, which visits class, struct and record declarations. The generic
 * base analyzer pairs DomainModelConstructorExistsParser, which selects the nodes, with the
 * options class, which supplies the id, category, Russian title, warning severity and syntax
 * kinds. The analyzer targets only projects that are not test projects. It reports its expected
 * package as present only when the INorradorDomainModel interface type is found in the
 * compilation.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
    /// <summary>
    /// The DiagnosticAnalyzer attribute lets the Roslyn host discover the class, and UsedImplicitly
    /// tells tooling that the class and its members are used without direct references.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
    public class DomainModelConstructorExistsAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelConstructorExistsParser, DomainModelConstructorExistsAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");

    }

    /// <summary>
    /// Options for NORRADOR07001, checked on class, struct and record declarations.
    /// </summary>
    public class DomainModelConstructorExistsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DDD";
        protected override string Title => "Доменная модель должна иметь приватный конструктор";
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.ClassDeclaration, SyntaxKind.StructDeclaration, SyntaxKind.RecordDeclaration };
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR07001";
    }
}
