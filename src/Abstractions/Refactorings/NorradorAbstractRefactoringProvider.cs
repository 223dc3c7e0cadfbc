/*
 * Offers refactorings only where the selected span sits inside a TNode that the subclass accepts.
 * It loads the syntax root and the semantic model, then searches the node at the span and its
 * ancestors for the first accepted TNode. Only when one exists does it call the subclass's
 * ComputeRefactoringsAsync overload with the root and the model.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeRefactorings;

namespace Norrador.Core.Analyzers.Abstractions.Refactorings
{
    public abstract class NorradorAbstractRefactoringProvider<TNode> : CodeRefactoringProvider
        where TNode : SyntaxNode
    {
        public override async Task ComputeRefactoringsAsync(CodeRefactoringContext context)
        {
            // Files open outside any loaded project belong to the MiscellaneousFiles workspace and
            // get no refactorings.
            if (context.Document.Project.Solution.Workspace.Kind == "MiscellaneousFiles") return;

            SyntaxNode root = await context.Document.GetSyntaxRootAsync(context.CancellationToken).ConfigureAwait(false);

            SemanticModel semanticModel = await context.Document
                .GetSemanticModelAsync(context.CancellationToken)
                .ConfigureAwait(false);

            TNode node = root?.FindNode(context.Span).AncestorsAndSelf()
                .OfType<TNode>()
                .FirstOrDefault(x => IsDesiredNode(x!, semanticModel, context.CancellationToken));

            if (node is null) return;

            await ComputeRefactoringsAsync(context, root, semanticModel).ConfigureAwait(false);
        }

        protected abstract Task ComputeRefactoringsAsync(CodeRefactoringContext context,
            SyntaxNode root,
            SemanticModel semanticModel);

        protected abstract bool IsDesiredNode(TNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken);
    }
}
