/*
 * Code fix for diagnostic NORRADOR12006. It wraps the reported field or property node in an
 * AddValidationTestsCodeAction, which inserts generated validator tests after that member. Nodes
 * are matched by the syntax kinds that the analyzer options declare.
 */
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Validators.Analyzers;
using Norrador.Core.Analyzers.Modules.Validators.CodeActions;
using System.Collections.Immutable;
using System.Composition;

namespace Norrador.Core.Analyzers.Modules.Validators.CodeFixes;

[ExportCodeFixProvider(LanguageNames.CSharp)]
[Shared]
public class AddValidatorTestsCodeFix : NorradorAbstractCodeFixProvider<CSharpSyntaxNode>
{
    private const string Title = "Сгенерировать тесты";

    /// <summary>
    /// Taking the kinds from ValidatorEmptyTestAnalyzerOptions keeps the nodes this fix accepts in
    /// line with the kinds that the analyzer options list.
    /// </summary>
    protected override IEnumerable<SyntaxKind> ExpectedSyntaxKinds => new ValidatorEmptyTestAnalyzerOptions().SyntaxKinds;

    [ImportingConstructor]
    [Obsolete("This exported object must be obtained through the MEF export provider.", true)]
    public AddValidatorTestsCodeFix()
    {
    }

    public override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("NORRADOR12006");

    protected override Microsoft.CodeAnalysis.CodeActions.CodeAction CreateCodeAction(Document document, CSharpSyntaxNode node, Diagnostic diagnostic)
        => new AddValidationTestsCodeAction(document, node, Title);
}
