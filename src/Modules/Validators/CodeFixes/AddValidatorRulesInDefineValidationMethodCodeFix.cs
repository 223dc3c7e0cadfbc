/*
 * Code fix for diagnostic NORRADOR12005 on class declarations. It offers an action that adds
 * validation rules to the class's define-validation method. The action is given an
 * EmptyValidatorParser, and its title is the fixed Title string. The base provider passes in the
 * class node that was located for the diagnostic.
 */
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Validators.CodeActions;
using Norrador.Core.Analyzers.Modules.Validators.Parsers;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.Validators.CodeFixes;

[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddValidatorRulesInDefineValidationMethodCodeFix : NorradorAbstractCodeFixProvider<ClassDeclarationSyntax>
{
    private const string Title = "Добавить правила валидации";

    /// <summary>
    /// The instance is created through the MEF export; the Obsolete error flag stops the
    /// constructor from being called directly in code.
    /// </summary>
    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public AddValidatorRulesInDefineValidationMethodCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR12005");

    protected override Microsoft.CodeAnalysis.CodeActions.CodeAction CreateCodeAction(Document document, ClassDeclarationSyntax node, Diagnostic diagnostic)
        => new AddValidatorRulesInDefineValidationMethodCodeAction(document, node, new EmptyValidatorParser(), Title);
}
