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
public class XmlDocEmptySummaryTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocEmptySummaryTagParser, XmlDocEmptySummaryTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}

/// <summary>
/// Настройки анализатора на пустые теги summary в XML-документации.
/// </summary>
public class XmlDocEmptySummaryTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Тег summary у XMLDOC должен быть заполнен";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.ClassDeclaration, 
        SyntaxKind.StructDeclaration, 
        SyntaxKind.InterfaceDeclaration, 
        SyntaxKind.RecordDeclaration, 
        SyntaxKind.EnumDeclaration, 
        SyntaxKind.MethodDeclaration, 
        SyntaxKind.ConstructorDeclaration, 
        SyntaxKind.PropertyDeclaration, 
        SyntaxKind.FieldDeclaration, 
        SyntaxKind.EnumMemberDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13002";
}
