using System.Collections.Generic;
using System.Collections.Immutable;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Returns;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Summary;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор на качество тегов returns в XML-документации.
/// Проверяет и сообщает о том, что для метода, возвращающего значения, нет тега returns.
/// В случае отсутствия - предупреждение.
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocReturnsTagAnalyzer : NorradorAbstractDiagnosticAnalyzer
{
    /// <summary>
    /// Парсер, проверяющий существует ли тег returns.
    /// </summary>
    private readonly ISyntaxNodesParser _returnsExistParser = new XmlDocReturnsTagExistsParser();

    /// <summary>
    /// Парсер, проверяющий существует ли тег summary.
    /// </summary>
    private readonly ISyntaxNodesParser _summaryExistParser = new XmlDocSummaryTagExistsParser();

    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <inheritdoc />
    public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => ImmutableArray.Create(XmlDocReturnsTagAnalyzerOptions.ReturnsExpectedDiagnostic,
                                                                                                       XmlDocReturnsTagAnalyzerOptions.UnexpectedReturnsDiagnostic);

    /// <inheritdoc />
    protected override IEnumerable<SyntaxKind> SyntaxKinds => XmlDocReturnsTagAnalyzerOptions.SyntaxKinds;

    /// <inheritdoc />
    protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
    {
        // The cast holds only because SyntaxKinds registers nothing but MethodDeclaration; adding
        // a kind there without changing this line would throw here.
        var methodDeclaration = (MethodDeclarationSyntax)context.Node;
        // Methods whose access modifiers fall outside the documented set, and methods with no
        // summary at all, are skipped, so an undocumented method never gets a returns warning on
        // top of its missing summary.
        if (!methodDeclaration.HasDocumentedAccessModifiers()
         || !_summaryExistParser.IsDesiredNode(methodDeclaration, context.SemanticModel, context.CancellationToken))
        {
            return;
        }
        
        // With no method symbol there is no way to tell whether a value is returned, so the node
        // is left unreported instead of guessing.
        var symbol = methodDeclaration.GetSymbol<IMethodSymbol>(context.SemanticModel, context.CancellationToken);
        if (symbol is null)
        {
            return;
        }

        // The two checks are independent: a returns tag with no return value, and a return value
        // with no returns tag. The two cases are mutually exclusive, so at most one diagnostic is
        // reported per method.
        var hasReturnsTag = _returnsExistParser.IsDesiredNode(methodDeclaration, context.SemanticModel, context.CancellationToken);
        var doesMethodReturnValue = symbol.HasReturnValue(context.SemanticModel);
        if (hasReturnsTag && !doesMethodReturnValue)
        {
            context.ReportDiagnostic(Diagnostic.Create(XmlDocReturnsTagAnalyzerOptions.UnexpectedReturnsDiagnostic, methodDeclaration.GetLocation()));
            // Returning here keeps the second diagnostic from being checked; the combinations tag
            // with value, and no tag with no value, report nothing.
            return;
        }

        if (!hasReturnsTag && doesMethodReturnValue)
        {
            context.ReportDiagnostic(Diagnostic.Create(XmlDocReturnsTagAnalyzerOptions.ReturnsExpectedDiagnostic, methodDeclaration.GetLocation()));
        }
    }
}

/// <summary>
/// Настройки анализатора на качество тегов returns в XML-документации.
/// Проверяет и сообщает о том, что для метода, возвращающего значения, нет тега returns.
/// </summary>
public static class XmlDocReturnsTagAnalyzerOptions
{
    /// <summary>
    /// Список кодов/описаний диагностических сообщений.
    /// </summary>
    private static readonly Dictionary<string, string> DiagnosticIdAndTitles = new()
    {
        ["NORRADOR13005"] = "Отсутствует XMLDOC тег returns у метода, возвращающего значение",
        ["NORRADOR13006"] = "Найден XMLDOC тег returns у метода, не возвращающего значение",
    };
    
    /// <summary>
    /// Категория анализатора.
    /// </summary>
    private const string Category = "Norrador.XmlDoc";
    
    /// <summary>
    /// Типы узлов кода, в которых срабатывает анализатор.
    /// </summary>
    public static IEnumerable<SyntaxKind> SyntaxKinds => [
                                                              SyntaxKind.MethodDeclaration,
                                                          ];

    /// <summary>
    /// Дескриптор диагностического сообщения для случаев, когда возвращаемое занчение есть, а return - нет
    /// </summary>
    public static DiagnosticDescriptor ReturnsExpectedDiagnostic => CreateDiagnosticDescriptor("NORRADOR13005");

    /// <summary>
    /// Дескриптор диагностического сообщения для случаев, когда  возвращаемого значения нет, а return есть
    /// </summary>
    public static DiagnosticDescriptor UnexpectedReturnsDiagnostic => CreateDiagnosticDescriptor("NORRADOR13006");

    /// <summary>
    /// Метод для создания дескриптора диагностического сообщения.
    /// </summary>
    /// <param name="diagnosticId">Код диагностического сообщения.</param>
    private static DiagnosticDescriptor CreateDiagnosticDescriptor(string diagnosticId)
    {
        // The indexer throws for an id missing from DiagnosticIdAndTitles, so every id passed here
        // must have an entry in that dictionary.
        var title = DiagnosticIdAndTitles[diagnosticId];

        // Both descriptors share the category and Warning severity; only the id and title differ.
        return DiagnosticDescriptorFactory.Create(diagnosticId, title, Category, DiagnosticSeverity.Warning);
    }
}
