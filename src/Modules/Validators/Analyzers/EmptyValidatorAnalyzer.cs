/*
 * Declares warning NORRADOR12005 for validation classes whose DefineValidation method is empty,
 * checked only in non-test projects. EmptyValidatorParser does the matching on class declarations,
 * the only syntax kind the options register. The analyzer reports the diagnostic at the class name
 * rather than over the whole declaration.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Validators.Parsers;

namespace Norrador.Core.Analyzers.Modules.Validators.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EmptyValidatorAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<EmptyValidatorParser, EmptyValidatorAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// The cast relies on nodes being class declarations, the single kind listed in the
        /// options' SyntaxKinds.
        /// </summary>
        protected override Location GetLocation(SyntaxNode node) => ((ClassDeclarationSyntax)node).Identifier.GetLocation();
    }

    public class EmptyValidatorAnalyzerOptions :AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Tests";

        /// <summary>
        /// Reads "The DefineValidation method of a validation class must not be empty".
        /// </summary>
        protected override string Title => "Метод DefineValidation у класса валидации не должен быть пустым";

        public override System.Collections.Generic.IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new System.Collections.Generic.List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>() { Microsoft.CodeAnalysis.CSharp.SyntaxKind.ClassDeclaration };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <summary>
        /// The id must stay unique across the analyzers, since code fixes select their diagnostics
        /// by it.
        /// </summary>
        public override string DiagnosticId => "NORRADOR12005";
    }
}
