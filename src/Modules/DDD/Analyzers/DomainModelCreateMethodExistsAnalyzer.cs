/*
 * Declares analyzer NORRADOR07003, which visits class, struct and record declarations through
 * DomainModelCreateMethodExistsParser in the generic base analyzer, with the options class
 * supplying id, category, title, severity and syntax kinds. Like the other domain model analyzers,
 * it is limited to projects that are not test projects and to compilations in which the
 * INorradorDomainModel interface type is found.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
    public class DomainModelCreateMethodExistsAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelCreateMethodExistsParser, DomainModelCreateMethodExistsAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");
    }

    /// <summary>
    /// Options for NORRADOR07003, checked on class, struct and record declarations.
    /// </summary>
    public class DomainModelCreateMethodExistsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DDD";
        /// <summary>
        /// The Russian title says a domain model must have a static Create method that creates the
        /// model object, and this is the text the warning shows.
        /// </summary>
        protected override string Title => "Доменная модель должна иметь статический метод Create, создающий объект модели";
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.ClassDeclaration, SyntaxKind.StructDeclaration, SyntaxKind.RecordDeclaration };
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR07003";
    }
}
