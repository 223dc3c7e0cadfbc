/*
 * Turns diagnostics into registered code fixes for a syntax node type chosen by the subclass.
 * RegisterCodeFixesAsync first resolves, for every diagnostic in the context, the nearest TNode at
 * or above the diagnostic's span. It drops diagnostics where no such node is found, then asks the
 * subclass for actions on each remaining node and diagnostic pair. Subclasses supply actions by
 * overriding CreateCodeAction, CreateCodeActionsCollection or both, and may narrow the node search
 * through ExpectedSyntaxKinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions;

namespace Norrador.Core.Analyzers.Abstractions.CodeFixes
{
    public abstract class NorradorAbstractCodeFixProvider<TNode> : CodeFixProvider
        where TNode : SyntaxNode
    {
        /// <summary>
        /// When empty, the search takes the first TNode among the span's node and its ancestors;
        /// when non-empty, only ancestors whose kind is listed are considered.
        /// </summary>
        protected virtual IEnumerable<SyntaxKind> ExpectedSyntaxKinds { get; } = Enumerable.Empty<SyntaxKind>();

        public override FixAllProvider GetFixAllProvider() => WellKnownFixAllProviders.BatchFixer;

        public override async Task RegisterCodeFixesAsync(CodeFixContext context)
        {
            IEnumerable<(TNode, Diagnostic)> nodesForDiagnostics =
                await FindNodesForDiagnosticsAsync(context).ConfigureAwait(false);

            foreach ((TNode node, Diagnostic diagnostic) in nodesForDiagnostics)
                RegisterCodeFixes(context, node, diagnostic);
        }

        protected virtual CodeAction CreateCodeAction([NotNull] Document document, [NotNull] TNode node,
            [NotNull] Diagnostic diagnostic)
            => null!;

        protected virtual IEnumerable<CodeAction> CreateCodeActionsCollection([NotNull] Document document,
            [NotNull] TNode node, [NotNull] Diagnostic diagnostic)
            => Enumerable.Empty<CodeAction>();

        private void RegisterCodeFixes(CodeFixContext context, TNode node, Diagnostic diagnostic)
        {
            // Both hooks produce nothing by default, so their results are merged and the nulls
            // dropped; a subclass that overrides only one hook still has its actions registered.
            IEnumerable<CodeAction> actions = CreateCodeActionsCollection(context.Document, node, diagnostic)
                .Append(CreateCodeAction(context.Document, node, diagnostic))
                .Where(x => x is not null);

            foreach (CodeAction action in actions) context.RegisterCodeFix(action, diagnostic);
        }

        private async Task<IEnumerable<(TNode, Diagnostic)>> FindNodesForDiagnosticsAsync(CodeFixContext context)
        {
            (TNode node, Diagnostic diagnostic)[] nodeDiagnostics = await context.Diagnostics
                .Select(diagnostic => FindNodeForDiagnosticAsync(context.Document, diagnostic,
                    context.CancellationToken))
                .WhenAllAsync().ConfigureAwait(false);

            // Diagnostics whose span has no matching TNode get no fix instead of failing.
            return nodeDiagnostics.Where(x => x.node is not null);
        }

        private async Task<(TNode node, Diagnostic diagnostic)> FindNodeForDiagnosticAsync(
            [NotNull] Document document, [NotNull] Diagnostic diagnostic,
            CancellationToken cancellationToken)
        {
            SyntaxNode? declaration = await FindNodeAsync(document, diagnostic, cancellationToken)
                .ConfigureAwait(false);

            IEnumerable<SyntaxNode>? nodes = declaration?.AncestorsAndSelf();

            if (nodes is not null && ExpectedSyntaxKinds.Any())
                nodes = nodes.Where(x => ExpectedSyntaxKinds.Contains(x.Kind()));

            TNode? node = nodes?.OfType<TNode>().FirstOrDefault();

            return (node, diagnostic);
        }

        private static async Task<SyntaxNode?> FindNodeAsync([NotNull] Document document,
            [NotNull] Diagnostic diagnostic,
            CancellationToken token)
        {
            SyntaxNode? root = await document.GetSyntaxRootAsync(token).ConfigureAwait(false);
            SyntaxNode? node = root?.FindNode(diagnostic.Location.SourceSpan);

            // FindNode on an argument's span returns the ArgumentSyntax wrapper. For Foo(Bar())
            // with the diagnostic on Bar(), starting from the wrapper would make an invocation
            // TNode resolve to the outer Foo(...), while starting from the expression resolves to
            // Bar(). The wrapper is kept when TNode is ArgumentSyntax itself.
            if (node is ArgumentSyntax argument && typeof(TNode) != typeof(ArgumentSyntax))
                return argument.Expression;

            return node;
        }
    }
}
