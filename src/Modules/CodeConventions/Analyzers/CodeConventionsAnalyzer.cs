/*
 * Warns that the shared code-style package is missing from a non-test project. Each class
 * declaration goes to AnalyzeSyntax, and only one whose identifier is exactly Program goes
 * further. For that class the compilation is asked for the package's marker type by metadata name.
 * If the type cannot be resolved, a NORRADOR14001 warning with no source location is reported. The
 * static options class supplies the descriptor and the single syntax kind used for that dispatch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.CodeConventions.Analyzers
{
    /// <summary>
    /// Reports NORRADOR14001 in a non-test project that has a class named Program when the
    /// code-style package marker type cannot be resolved.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class CodeConventionsAnalyzer : NorradorAbstractDiagnosticAnalyzer
    {
        /// <summary>
        /// Compared ordinally with the bare identifier, so a nested class or a class in any
        /// namespace named Program matches, while program does not.
        /// </summary>
        private const string EntryPointClassName = "Program";
        /// <summary>
        /// GetTypeByMetadataName returns null when neither source nor any referenced assembly
        /// defines this type, which is the missing-package case.
        /// </summary>
        private const string PackageExistMarkerTypeFullName = "Norrador.Core.CodeConventions.IPackageExistMarkerType"; 
        
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => ImmutableArray.Create(
            CodeConventionsAnalyzerOptions.SupportedDiagnostic);

        protected override IEnumerable<SyntaxKind> SyntaxKinds => CodeConventionsAnalyzerOptions.SyntaxKinds;

        protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
        {
            // The cast holds only because SyntaxKinds lists ClassDeclaration alone; adding another
            // kind there would make this line throw.
            var classDeclarationSyntax = (ClassDeclarationSyntax)context.Node;

            if (!classDeclarationSyntax.Identifier.ValueText.Equals(EntryPointClassName, StringComparison.Ordinal))
                return;

            // Проверка, что зависимость от пакета есть
            var packageExistMarkerType = context.Compilation.GetTypeByMetadataName(PackageExistMarkerTypeFullName);
            if (packageExistMarkerType != null)
                return;

            // Location.None makes this a project-level warning. It is raised for every Program
            // declaration that reaches this point, so a partial Program split over two files can
            // raise it twice.
            context.ReportDiagnostic(
                Diagnostic.Create(CodeConventionsAnalyzerOptions.SupportedDiagnostic, Location.None));
        }
    }

    public static class CodeConventionsAnalyzerOptions
    {
        private const string Category = "Norrador.CodeConventions";
        private const string Title = "В проекте не используются принятые стили кода, требуется установить пакет Norrador.Core.CodeConventions и выполнить в Resharper или Rider команду Reformat and Cleanup с профилем Reformat & Apply Syntax Style";

        public static IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind> { SyntaxKind.ClassDeclaration };

        public static DiagnosticDescriptor SupportedDiagnostic => DiagnosticDescriptorFactory.Create(
            nameof(DiagnosticIds.NORRADOR14001),
            Title,
            Category,
            DiagnosticSeverity.Warning);
    }
}
