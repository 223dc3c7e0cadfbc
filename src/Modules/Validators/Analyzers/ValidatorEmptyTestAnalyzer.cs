/*
 * Declares info diagnostic NORRADOR12006, checked only in test projects. It notes that test
 * methods could be generated for a validation class. ValidatorEmptyTestParser does the matching on
 * field and property declarations. No GetLocation override is given, so the location comes from
 * the base analyzer.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Validators.Parsers;

namespace Norrador.Core.Analyzers.Modules.Validators.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class ValidatorEmptyTestAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<ValidatorEmptyTestParser, ValidatorEmptyTestAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyTestsProjects;
    }

    public class ValidatorEmptyTestAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Tests";

        /// <summary>
        /// Reads "Test methods can be generated for the validation class".
        /// </summary>
        protected override string Title => "Возможна генерация тестовых методов для класса валидации";

        /// <summary>
        /// Both kinds are registered, so a match can come from a field or from a property
        /// declaration.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new System.Collections.Generic.List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>() { Microsoft.CodeAnalysis.CSharp.SyntaxKind.FieldDeclaration, Microsoft.CodeAnalysis.CSharp.SyntaxKind.PropertyDeclaration };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Info;

        public override string DiagnosticId => "NORRADOR12006";
    }
}
