/*
 * Moves Serilog logger usages over to Microsoft.Extensions.Logging. Each reported node is mapped
 * up to the syntax that must be rewritten, and the base collects the change models. One modifier
 * is then picked per node kind: using directive, level check, log statement or declaration.
 * ChangeSolutionService turns the rewritten models into the new solution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Models;
using Norrador.Core.Analyzers.Modules.Logger.CodeActions.NodeModifiers;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions;

public class ChangeLoggerInterfaceCodeAction(
    Document document,
    IEnumerable<SyntaxNode> nodes,
    string title
) : AbstractParametersChangeModelCollectorCodeAction(document, nodes, title)
{
    private const string SerilogNamespaceName = "Serilog";

    protected override async Task<Solution> GetChangedSolutionAsync(CancellationToken cancellationToken)
    {
        var semanticModel = await Document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
        var models = await CollectModelsAsync(semanticModel, cancellationToken).ConfigureAwait(false);

        var nodes = models.SelectMany(x =>
            x.Nodes.Select(n => n.OriginalNode));

        // Example: a field and its calls all inside class Worker give one distinct class, so the
        // result is true. Nodes spread over Worker and Job give two classes, so the result is
        // false and the declarations get no modifier.
        var useGeneric = NeedUseGenericType(nodes);

        foreach (var model in models)
        {
            // ChangedNode stays null when no modifier fits the node, or when the modifier itself
            // returns null, as it does for an unmapped log method name.
            model.Nodes = model.Nodes.Select(x => new SyntaxNodeChangeModel
            {
                OriginalNode = x.OriginalNode,
                ChangedNode = CreateModifier(x.OriginalNode, useGeneric)?.ChangeNode(x.OriginalNode)
            });
        }

        var changeSolutionService = new ChangeSolutionService(Solution, models);

        return await changeSolutionService.GetChangedSolutionAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Trace for _log.Information("x"): the identifier climbs to the member access and then to the
    /// invocation. Since that call is not a level check, its parent, the expression statement, is
    /// returned. A level-check invocation is returned itself. A field's type name climbs through
    /// its variable declaration to the field declaration.
    /// </summary>
    protected override SyntaxNode FindChangedNode(SyntaxNode node) =>
        node switch
        {
            IdentifierNameSyntax or MemberAccessExpressionSyntax or VariableDeclarationSyntax or
                VariableDeclaratorSyntax =>
                FindChangedNode(node.Parent),
            InvocationExpressionSyntax invocation when invocation.IsLogLevelCheckInvocation() =>
                invocation,
            InvocationExpressionSyntax invocation when invocation.IsLogLevelCheckInvocation() is false =>
                invocation.Parent,
            FieldDeclarationSyntax or PropertyDeclarationSyntax or ParameterSyntax => node,
            _ => null
        };

    /// <summary>
    /// Returns a model holding only the using Serilog directive, so it can later be swapped.
    /// Returns null when the compilation unit or the directive is absent.
    /// </summary>
    protected override async Task<SyntaxNodeChangeModel> GetUsingChangeModel(
        Document document,
        CancellationToken cancellationToken)
    {
        var unit = await document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);

        var importDirective = unit?.FindImportDirective(SerilogNamespaceName);

        return importDirective is { } ? new SyntaxNodeChangeModel { OriginalNode = importDirective } : null;
    }

    /// <summary>
    /// Nodes outside any class are dropped before counting, so zero enclosing classes also gives
    /// false.
    /// </summary>
    private static bool NeedUseGenericType(IEnumerable<SyntaxNode> nodes) =>
        nodes.Select(x => x.FindFirstParent<ClassDeclarationSyntax>())
            .Where(x => x is not null)
            .Distinct()
            .Count() == 1;

    private static ISyntaxNodeModifier CreateModifier(SyntaxNode node, bool useGeneric) =>
        node switch
        {
            UsingDirectiveSyntax => new LoggerUsingDirectiveModifier(),
            InvocationExpressionSyntax => new LoggerInvocationModifier(),
            ExpressionStatementSyntax => new LoggerExpressionModifier(),
            FieldDeclarationSyntax or PropertyDeclarationSyntax or ParameterSyntax when useGeneric =>
                new LoggerDeclarationModifier(GetClassName(node)),
            _ => null
        };

    private static string GetClassName(SyntaxNode node) =>
        node.FindFirstParent<ClassDeclarationSyntax>().GetFullName();
}
