/*
 * Replaces uses of IMemoryCache with INorradorMemoryCache across a solution. FindChangedNode maps
 * a syntax node to the node to rewrite, and CollectModelsAsync gathers these into change models.
 * GetChangedSolutionAsync then fills in each missing ChangedNode through GetChangedNode, and
 * ChangeSolutionService applies the result to the solution. Declarations get their type swapped,
 * calls to Set, GetOrCreate and GetOrCreateAsync get extra arguments, and GetUsingChangeModel
 * swaps the Microsoft.Extensions.Caching.Memory using for Norrador.Core.MemoryCache.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Models;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Norrador.Core.Analyzers.Modules.Types.CodeActions
{
    /// <summary>
    /// Изменяет код, который использует интерфейс IMemoryCache на INorradorMemoryCache
    /// </summary>
    public class MemoryCacheCodeAction
        : AbstractParametersChangeModelCollectorCodeAction
    {
        private const string NorradorMemoryCacheInterfaceName = "INorradorMemoryCache";
        private const string GetOrCreateAsyncMethodName = "GetOrCreateAsync";

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="parameter">Параметр под курсором</param>
        /// <param name="title">Название</param>
        public MemoryCacheCodeAction(
            Document document,
            SyntaxNode parameter,
            string title)
            : base(document, parameter, title)
        {
        }

        /// <inheritdoc/>
        protected override async Task<Solution> GetChangedSolutionAsync(
            CancellationToken cancellationToken)
        {
            var semanticModel = await Document
                .GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            var changeModels = await CollectModelsAsync(semanticModel, cancellationToken)
                .ConfigureAwait(false);
            foreach (var model in changeModels)
            {
                // Nodes whose ChangedNode is already set keep it, and the rest get one computed
                // here. Select is lazy, so GetChangedNode runs only when Nodes is enumerated, not
                // inside this loop, and it uses the captured semantic model and token.
                model.Nodes = model.Nodes.Select(x => new SyntaxNodeChangeModel
                {
                    OriginalNode = x.OriginalNode,
                    ChangedNode = x.ChangedNode ?? GetChangedNode(
                        x.OriginalNode,
                        semanticModel,
                        cancellationToken)
                });
            }

            var changeSolutionService = new ChangeSolutionService(
                Solution, changeModels);
            return await changeSolutionService.GetChangedSolutionAsync(cancellationToken)
                .ConfigureAwait(false);
        }

        private static SyntaxNode GetChangedNode(
            SyntaxNode node,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Any node other than an invocation or a field, property or parameter declaration
            // yields null.
            return node switch
            {
                InvocationExpressionSyntax invocation =>
                    ChangeInvocation(invocation, semanticModel, cancellationToken),
                FieldDeclarationSyntax or PropertyDeclarationSyntax or ParameterSyntax =>
                    node.ChangeDeclarationType(NorradorMemoryCacheInterfaceName),
                _ => null
            };
        }

        /// <summary>
        /// Example: inside a method declaring CancellationToken ct, cache.GetOrCreateAsync(key,
        /// factory) gains two trailing arguments, the last being ct, while cache.Set(key, value)
        /// gains only the first. A call with no enclosing MethodDeclarationSyntax also gains only
        /// the first.
        /// </summary>
        private static SyntaxNode ChangeInvocation(
            InvocationExpressionSyntax invocationExpression,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var newInvocation = AddArgument(invocationExpression, "TODO");
            // Adding an argument does not change the method name, so checking newInvocation gives
            // the same result as checking the original call.
            if (!newInvocation.GetCalledMethod().Equals(
                GetOrCreateAsyncMethodName,
                System.StringComparison.Ordinal))
            {
                return newInvocation;
            }

            var method = invocationExpression.FindFirstParent<MethodDeclarationSyntax>();
            if (method == null)
            {
                return newInvocation;
            }

            // Takes the first CancellationToken-typed parameter of the enclosing method; if there
            // is none, the argument falls back to the identifier token.
            var tokenParameter = method.GetParametersByType<CancellationToken>(
                semanticModel,
                cancellationToken).FirstOrDefault();
            var argument = tokenParameter?.Identifier.ValueText ?? "token";
            return AddArgument(newInvocation, argument);
        }

        /// <summary>
        /// Rebuilds the argument list from the existing arguments plus one new argument at the end,
        /// which SyntaxFactoryHelper.CreateArgument builds from the text.
        /// </summary>
        private static InvocationExpressionSyntax AddArgument(
            InvocationExpressionSyntax invocationExpression,
            string argument) =>
            invocationExpression.WithArgumentList(SyntaxFactory
                .ArgumentList(invocationExpression
                    .ArgumentList.Arguments.Add(SyntaxFactoryHelper
                        .CreateArgument(argument))));

        /// <inheritdoc/>
        protected override SyntaxNode FindChangedNode(SyntaxNode node)
        {
            // Climbs through identifiers, member accesses and variable declarations until it
            // reaches a node it can rewrite. From _cache in _cache.Set(k, v) it goes
            // IdentifierName, MemberAccessExpression, then the invocation, which is returned
            // because Set is a changing method. From the declarator in "private IMemoryCache
            // _cache;" it reaches the FieldDeclaration. Calling another method, such as Get, or
            // reaching a null parent gives null.
            return node switch
            {
                IdentifierNameSyntax
                or MemberAccessExpressionSyntax
                or VariableDeclarationSyntax
                or VariableDeclaratorSyntax
                    => FindChangedNode(node.Parent),
                InvocationExpressionSyntax invocation
                    when IsChangingInvocation(invocation)
                    => invocation,
                FieldDeclarationSyntax
                or PropertyDeclarationSyntax
                or ParameterSyntax
                    => node,
                _ => null
            };
        }

        /// <inheritdoc/>
        protected override async Task<SyntaxNodeChangeModel> GetUsingChangeModel(
            Document document,
            CancellationToken cancellationToken)
        {
            // Returns null when the compilation unit is null or has no using for
            // Microsoft.Extensions.Caching.Memory; otherwise it returns a model that replaces that
            // using with Norrador.Core.MemoryCache.
            var unit = await document.GetCompilationUnit(cancellationToken)
                .ConfigureAwait(false);
            var importDirective = unit?.FindImportDirective(
                "Microsoft.Extensions.Caching.Memory");
            return importDirective is not null ? new SyntaxNodeChangeModel
            {
                OriginalNode = importDirective,
                ChangedNode = SyntaxFactoryHelper.UsingDirective(
                    "Norrador.Core.MemoryCache"),
            } : null;
        }

        private static bool IsChangingInvocation(
            InvocationExpressionSyntax invocation)
        {
            // The name match is exact and case-sensitive, with no check of namespace or receiver
            // type.
            var changingMethods = new[] { "Set", "GetOrCreate", GetOrCreateAsyncMethodName };
            return changingMethods.Contains(invocation.GetCalledMethod());
        }
    }
}
