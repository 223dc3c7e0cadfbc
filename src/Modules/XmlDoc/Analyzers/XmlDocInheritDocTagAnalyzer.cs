using System.Collections.Generic;

using JetBrains.Annotations;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;

using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Inheritdoc;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;

/// <summary>
/// Анализатор, сообщающий о том, что XML-документация не содержит тега inheritdoc с ссылкой на базовый тип
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocInheritDocTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocInheritDocTagParser, XmlDocInheritDocTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <inheritdoc />
    protected override Location GetLocation(SyntaxNode node) => ((TypeDeclarationSyntax)node).Identifier.GetLocation();
}

/// <summary>
/// Настройки анализатора, сообщающего о том, что XML-документация не содержит тега inheritdoc с ссылкой на базовый тип
/// </summary>
public class XmlDocInheritDocTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "Отсутствует ссылка на базовый тип у XMLDOC тега inheritdoc";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.ClassDeclaration, 
        SyntaxKind.InterfaceDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13007";
}
