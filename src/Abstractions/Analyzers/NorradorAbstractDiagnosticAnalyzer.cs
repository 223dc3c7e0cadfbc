using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Composition;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using JetBrains.Annotations;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.CodeGen.Parsers;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Abstractions.Analyzers;

/// <summary>
/// Абстрактный анализатор диагностики кода.
/// </summary>
public abstract class NorradorAbstractDiagnosticAnalyzer : DiagnosticAnalyzer
{
    /// <summary>
    /// Metadata names resolved with GetTypeByMetadataName; the backtick-1 suffix is the metadata
    /// form of a generic type with one type parameter.
    /// </summary>
    private static readonly string[] TestPackages =
    {
        "FluentAssertions.AndConstraint`1"
        , "Xunit.Assert"
        , "Xunit.FactAttribute"
        , "Xunit.TheoryAttribute"
    };

    /// <summary>
    /// Виды анализируемых проектов.
    /// </summary>
    protected abstract AnalyzingProjectsKinds ProjectsKinds { get; }

    /// <summary>
    /// Виды узлов синтаксиса.
    /// </summary>
    protected virtual IEnumerable<SyntaxKind> SyntaxKinds => Enumerable.Empty<SyntaxKind>();

    /// <summary>
    /// Имена узлов синтаксиса, которым в коде добавлены атрибуты,
    /// по которым нужно подавить анализ.
    /// </summary>
    protected virtual IEnumerable<string> SuppressedAttributesNames => Enumerable.Empty<string>();

    /// <summary>
    /// Флаг для включения анализа миграций, при наличии.
    /// </summary>
    protected virtual bool EnableMigrationAnalyzing => false;

    /// <summary>
    /// Obtained from the static AnalyzersOptionsStorage.Storage member when the analyzer instance
    /// is created.
    /// </summary>
    protected AnalyzersOptionsStorage AnalyzersOptions { get; } = AnalyzersOptionsStorage.Storage;

    /// <inheritdoc />
    public override void Initialize(AnalysisContext context)
    {
        // Callbacks may run in parallel, so overrides and the options storage they touch must
        // tolerate concurrent calls.
        context.EnableConcurrentExecution();

        // Roslyn's generated-code skipping is turned off, so any exclusion of such code is left to
        // the per-node parser check.
        context.ConfigureGeneratedCodeAnalysis(
            GeneratedCodeAnalysisFlags.Analyze
            | GeneratedCodeAnalysisFlags.ReportDiagnostics);

        // Each helper registers its own compilation-start action, and each one applies the
        // project-kind check separately.
        RegisterSyntaxAction(context);
        RegisterCompilationAction(context);
    }

    /// <summary>
    /// Переопределяемый метод анализа синтаксического дерева.
    /// </summary>
    /// <param name="context">Контекст анализа синтаксического дерева.</param>
    protected virtual void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
    {
    }

    /// <summary>
    /// Переопределяемый метод, вызываемый до анализа синтаксического дерева.
    /// </summary>
    /// <param name="context">Контекст компиляции.</param>
    [UsedImplicitly]
    protected virtual void AnalyzeStartCompilation(CompilationStartAnalysisContext context)
    {
    }

    /// <summary>
    /// Переопределяемый метод, вызываемый после анализа синтаксического дерева.
    /// </summary>
    /// <param name="context">Контекст компиляции.</param>
    protected virtual void AnalyzeEndCompilation(CompilationAnalysisContext context)
    {
    }

    protected static bool TypeExistInCompilation(Compilation compilation, string metadataName) =>
        compilation.GetTypeByMetadataName(metadataName) != null;

    /// <summary>
    /// Emits one diagnostic per descriptor at the same location, so an analyzer with three
    /// descriptors reports three diagnostics per call.
    /// </summary>
    protected void ReportAllDiagnostics(SyntaxNodeAnalysisContext context, Location location)
    {
        foreach (var diagnosticDescriptor in SupportedDiagnostics)
        {
            var diagnostic = Diagnostic.Create(diagnosticDescriptor, location);
            context.ReportDiagnostic(diagnostic);
        }
    }

    private bool SyntaxNodeIsSuppressed(SyntaxNode node)
    {
        // The attribute check runs only if the method check fails. It applies only when the node
        // itself is a member declaration, not to nodes nested inside one.
        return IsSuppressedMethod() || IsSuppressedAttributes();

        bool IsSuppressedMethod() =>
            node.FindFirstParent<MethodDeclarationSyntax>()?.IsObsolete() == true;

        bool IsSuppressedAttributes() =>
            node is MemberDeclarationSyntax member
            && SuppressedAttributesNames.Any(name => member.HasAttributeName(name));
    }

    private bool CompilationIsSuppressed(Compilation compilation)
    {
        // AllProjects never suppresses. For example, under OnlyTestsProjects a compilation
        // resolving Xunit.Assert is analyzed, while one resolving none of TestPackages is skipped.
        // Any other enum value throws.
        return ProjectsKinds switch
        {
            AnalyzingProjectsKinds.AllProjects => false,
            AnalyzingProjectsKinds.OnlyTestsProjects => !IsTestProject(compilation),
            AnalyzingProjectsKinds.OnlyNoTestsProjects => IsTestProject(compilation),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// One resolvable type is enough. The result is recomputed on each call rather than cached.
    /// </summary>
    private static bool IsTestProject(Compilation compilation) =>
        TestPackages.Any(package => TypeExistInCompilation(compilation, package));

    private void RegisterCompilationAction(AnalysisContext context) =>
        context.RegisterCompilationStartAction(compilationContext =>
        {
            // This runs once per compilation before any syntax node action, independent of the
            // syntax start action, so it is gated by the same project-kind check separately.
            if (!CompilationIsSuppressed(compilationContext.Compilation))
            {
                AnalyzeStartCompilation(compilationContext);
            }
        });

    private void RegisterSyntaxAction
    (
        AnalysisContext context
    )
    {
        // This work happens at compilation start because it needs the compilation's assembly name
        // and additional files.
        context.RegisterCompilationStartAction(compilationContext =>
        {
            // When SyntaxKinds is empty nothing is registered, not even the end hook. As a result,
            // AnalyzeEndCompilation runs only for analyzers that declare at least one kind.
            if (CompilationIsSuppressed(compilationContext.Compilation)
                || SyntaxKinds.Any() == false)
            {
                return;
            }

            // Options are stored before the node action is registered, so node analysis in this
            // compilation can read them.
            AddAnalyzerOptions
            (
                compilationContext.Compilation,
                compilationContext.Options.AdditionalFiles,
                compilationContext.CancellationToken
            );

            compilationContext.RegisterCompilationEndAction(AnalyzeEndCompilation);
            compilationContext.RegisterSyntaxNodeAction(analysisContext =>
            {
                // A fresh parser is created for every visited node, using the subclass's migration
                // flag.
                var autoGeneratedCodeParser =
                    new AutoGeneratedCodeParser(EnableMigrationAnalyzing);

                if
                (
                    SyntaxNodeIsSuppressed(analysisContext.Node)
                    || autoGeneratedCodeParser.IsDesiredNode
                    (
                        analysisContext.Node,
                        analysisContext.SemanticModel,
                        analysisContext.CancellationToken
                    )
                )
                {
                    return;
                }

                AnalyzeSyntax(analysisContext);
            }, SyntaxKinds.ToArray());
        });
    }

    /// <summary>
    /// Reads options text from additional files into shared storage at most once per assembly name.
    /// </summary>
    private void AddAnalyzerOptions
    (
        Compilation compilation,
        ImmutableArray<AdditionalText> additionalFiles,
        CancellationToken cancellationToken
    )
    {
        // Once options exist for an assembly name, later compilations with that name skip the file
        // lookup.
        if (AnalyzersOptions.IsOptionsExist(compilation.AssemblyName))
        {
            return;
        }

        // Takes the first additional file whose path ends with Norrador.Analyzers.json, compared
        // case-sensitively; a path ending in norrador.analyzers.json does not match.
        var optionFile = additionalFiles
            .FirstOrDefault
            (
                file =>
                    !string.IsNullOrWhiteSpace(file.Path)
                    && file.Path.EndsWith("Norrador.Analyzers.json", StringComparison.Ordinal)
            );

        // A missing file or unreadable text gives null and an empty file gives an empty string;
        // both leave storage unchanged.
        var optionsText = optionFile?.GetText(cancellationToken)?.ToString();

        if (string.IsNullOrEmpty(optionsText))
        {
            return;
        }

        AnalyzersOptions.AddPropertyOptions(compilation.AssemblyName, optionsText);
    }
}
