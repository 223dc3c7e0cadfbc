using System.Collections.Generic;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор на пустые теги returns в XML-документации.
/// Проверяет и сообщает о том, что тег пуст/не заполнен в методе, возвращающем значение.
/// Тег returns может быть заполнен.
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocFillReturnsTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocFillReturnsTagParser, XmlDocFillReturnsTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}

/// <summary>
/// Настройки анализатора на пустые теги returns в XML-документации.
/// </summary>
public class XmlDocFillReturnsTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Тег returns у XMLDOC может быть заполнен";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.MethodDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13014";
}
