using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.Parsers;
using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.DDD.Analyzers
{
    /// <summary>
    /// Warns when a domain model's constructor is not private; it runs only outside test projects
    /// and only when INorradorDomainModel is in the compilation.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
    public class DomainModelConstructorModifierAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<DomainModelConstructorModifierParser, DomainModelConstructorModifierAnalyzerOptions>
    {
        /// <inheritdoc />
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// The diagnostic marks only the constructor's name, not its whole body; the cast holds
        /// because this rule inspects only constructor declarations.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node) => ((ConstructorDeclarationSyntax)node).Identifier.GetLocation();

        /// <inheritdoc />
        protected override bool HasExpectedPackages(Compilation compilation) => TypeExistInCompilation(compilation, "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel");
    }

    /// <summary>
    /// Options for NORRADOR07002, checked on each constructor declaration rather than on the type.
    /// </summary>
    public class DomainModelConstructorModifierAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DDD";
        protected override string Title => "Конструктор доменной модели должен быть приватным";
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.ConstructorDeclaration };
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;
        public override string DiagnosticId => "NORRADOR07002";
    }
}
