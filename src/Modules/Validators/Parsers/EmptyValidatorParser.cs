/*
 * Recognises a validator class whose DefineValidation method defines no rules. IsDesiredNode first
 * requires GetSymbols to find a type argument on the base validator, and then inspects that
 * method's body. GetSymbols reports only the first type argument. GetNodes yields nothing, so only
 * IsDesiredNode and GetSymbols carry results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Validators.Parsers;

/// <summary>
/// Оболочка class CustomValidator : AbstractValidator{}
/// </summary>
public class EmptyValidatorParser : ISyntaxNodesParser, INorradorSymbolFinder
{
    private const string ValidationMethodName = "DefineValidation";

    /// <inheritdoc />
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

    /// <summary>
    /// A validator of a known type whose DefineValidation defines no rules.
    /// </summary>
    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
        GetSymbols(node, semanticModel, cancellationToken).Any() && HasEmptyDefineValidationMethod(node);

    /// <inheritdoc />
    public IEnumerable<ISymbol> GetSymbols(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var symbol = node.GetSymbol<INamedTypeSymbol>(semanticModel, cancellationToken);
        var baseValidatorSymbol = symbol?.GetBaseValidator();
        var genericArguments = baseValidatorSymbol?.GetTypeArguments().ToList();
        // A missing symbol or base validator makes this list null and yields no symbols, the same
        // as a validator without type arguments, so IsDesiredNode returns false.
        if (genericArguments.IsNullOrEmpty())
        {
            return Enumerable.Empty<ISymbol>();
        }

        return new[] { genericArguments.First() };
    }

    private static bool HasEmptyDefineValidationMethod(SyntaxNode classDeclaration)
    {
        // DescendantNodes also reaches nested types, so the first DefineValidation found anywhere
        // inside the class is the one checked. The name comparison is ordinal and case-sensitive.
        var defineValidationMethod = classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>()
                                                     .FirstOrDefault(method => method.Identifier.ValueText.Equals(ValidationMethodName, StringComparison.Ordinal));
        if (defineValidationMethod is null)
        {
            return false;
        }

        var arrowExpressionClauseSyntax = defineValidationMethod.ExpressionBody;
        // An expression body counts as empty only when it is a throw expression. Any other
        // expression counts as a rule definition.
        if (arrowExpressionClauseSyntax is not null && arrowExpressionClauseSyntax.Expression is not ThrowExpressionSyntax)
        {
            return false;
        }
        if (arrowExpressionClauseSyntax?.Expression is ThrowExpressionSyntax)
        {
            return true;
        }

        // A method with no body, or a block with no statements, counts as empty. Otherwise only a
        // leading throw does: { throw new NotImplementedException(); } matches, while {
        // RuleFor(...); throw ...; } does not.
        var bodyStatements = defineValidationMethod.Body?.Statements ?? default;
        return bodyStatements.FirstOrDefault() is null || bodyStatements.First() is ThrowStatementSyntax;
    }
}
