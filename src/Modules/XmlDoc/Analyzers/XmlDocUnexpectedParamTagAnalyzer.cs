using System.Collections.Generic;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Param;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор на неожиданные теги param у параметра метода в XML-документации.
/// Проверяет и сообщает о том, что тег param метода существует и параметра с таким именем нет.
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocUnexpectedParamTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocUnexpectedParamTagParser, XmlDocUnexpectedParamTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
}

/// <summary>
/// Настройки анализатора на неожиданные теги param у параметра метода в XML-документации.
/// </summary>
public class XmlDocUnexpectedParamTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Присутствует XMLDOC тег param, не соответствующий ни одному из параметров";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.MethodDeclaration, 
        SyntaxKind.ConstructorDeclaration, 
        SyntaxKind.RecordDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Error;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13010";
}
