using System.Collections.Generic;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор на пустые теги param у параметра метода в XML-документации.
/// Проверяет и сообщает о том, что тег param метода существует, но не заполнен.
/// Тег param может быть заполнен.
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocFillParamTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocFillParamsTagParser, XmlDocFillParamTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}

/// <summary>
/// Настройки анализатора на пустые теги param у параметра метода в XML-документации.
/// </summary>
public class XmlDocFillParamTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Тег param у XMLDOC может быть заполнен";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.Parameter, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13012";
}
