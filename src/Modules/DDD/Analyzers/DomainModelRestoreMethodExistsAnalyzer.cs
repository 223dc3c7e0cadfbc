/*
 * Declares analyzer NORRADOR07005, which visits class, struct and record declarations through
 * DomainModelRestoreMethodExistsParser in the generic base analyzer, with the options class
 * supplying its id, category, title and severity. It is limited to projects that are not test
 * projects and to compilations in which the INorradorDomainModel interface type is found.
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
    public class DomainModelRestoreMethodExistsAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelRestoreMethodExistsParser, DomainModelRestoreMethodExistsAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");
    }

    /// <summary>
    /// Options for NORRADOR07005, checked on class, struct and record declarations.
    /// </summary>
    public class DomainModelRestoreMethodExistsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DDD";
        protected override string Title => "Доменная модель может иметь статический метод Restore, восстанавливающий объект модели";
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.ClassDeclaration, SyntaxKind.StructDeclaration, SyntaxKind.RecordDeclaration };
        /// <summary>
        /// Info rather than Warning fits the title, which says a domain model may have a static
        /// Restore method that restores the model object, so the result is a suggestion and not a
        /// requirement.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;
        public override string DiagnosticId => "NORRADOR07005";
    }
}
