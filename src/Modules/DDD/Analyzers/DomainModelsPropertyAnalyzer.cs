using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using Microsoft.CodeAnalysis.CSharp;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
    /// <summary>
    /// Flags domain model properties with non-private setters; only when INorradorDomainModel exists
    /// and outside test projects.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
    public class DomainModelsPropertyAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelsPropertyAccessorsParser, DomainModelsPropertyAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");
    }
}
