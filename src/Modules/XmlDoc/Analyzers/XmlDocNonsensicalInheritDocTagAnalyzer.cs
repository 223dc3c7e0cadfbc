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
/// Анализатор, сообщающий о том, что XML-документация содержит тег inheritdoc и не содержит смысловой нагрузки
/// </summary>
[PublicAPI]
[DiagnosticAnalyzer(LanguageNames.CSharp)]
public class XmlDocNonsensicalInheritDocTagAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<XmlDocNonsensicalInheritDocTagParser, XmlDocNonsensicalInheritDocTagAnalyzerOptions>
{
    /// <inheritdoc />
    protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

    /// <inheritdoc />
    protected override Location GetLocation(SyntaxNode node) => ((TypeDeclarationSyntax)node).Identifier.GetLocation();
}

/// <summary>
/// Настройки анализатора, сообщающего о том, что XML-документация содержит тег inheritdoc и не содержит смысловой нагрузки
/// </summary>
public class XmlDocNonsensicalInheritDocTagAnalyzerOptions : AbstractAnalyzerOptions
{
    /// <inheritdoc />
    protected override string Category => "Norrador.XmlDoc";
    
    /// <inheritdoc />
    protected override string Title => "XMLDOC тег inheritdoc не несет смысловой нагрузки. Рекомендуется использовать тег summary";
    
    /// <inheritdoc />
    public override IEnumerable<SyntaxKind> SyntaxKinds => [
        SyntaxKind.ClassDeclaration, 
        SyntaxKind.StructDeclaration, 
        SyntaxKind.InterfaceDeclaration, 
        SyntaxKind.RecordDeclaration, 
        ];

    /// <inheritdoc />
    protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

    /// <inheritdoc />
    public override string DiagnosticId => "NORRADOR13008";
}
