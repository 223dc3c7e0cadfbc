using System.Collections.Generic;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор на пустые теги summary в XML-документации.
/// Проверяет и сообщает о том, что тег пуст/не заполнен.
/// В случае null/пустой строки/пробельного символа - предупреждение.
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocFillSummaryTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocFillSummaryTagParser, XmlDocFillSummaryTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}

/// <summary>
/// Настройки анализатора на пустые теги summary в XML-документации.
/// </summary>
public class XmlDocFillSummaryTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Тег summary у XMLDOC может быть заполнен";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.ConstructorDeclaration, 
        SyntaxKind.MethodDeclaration, 
        SyntaxKind.PropertyDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13013";
}
