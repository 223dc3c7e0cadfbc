/*
 * Rewrites a call whose method name starts with SearchAllWithScrollAsync into a
 * SearchAllWithPointInTimeAsync call that takes a SearchPointInTimeRequest.
 * GetChangedDocumentAsync finds the call and its enclosing block, and gets a fresh variable name.
 * It builds the request declaration from the old arguments (CreateLocalRequestDeclaration) and
 * swaps in the renamed call (GetChangedInvocation). It then puts the declaration at the top of the
 * block and adds a using directive for the request namespace. If there is no matching call, no
 * enclosing block or no usable name, the document is returned as it was.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.Elastic.CodeActions
{
    /// <summary>
    /// Holds the flagged node and its document from construction; all rewriting happens later, in
    /// GetChangedDocumentAsync.
    /// </summary>
    public class SearchAllWithScrollChangeCodeAction: CodeAction
    {
        private const string ObsoleteMethodName = "SearchAllWithScrollAsync";
        private const string SearchAllWithPointInTimeAsyncMethodName = "SearchAllWithPointInTimeAsync";
        private const string RequestTypeName = "SearchPointInTimeRequest";

        /// <summary>
        /// The node the diagnostic was reported on; the call to rewrite is searched for inside it,
        /// so it may be an outer call of a chain.
        /// </summary>
        private readonly InvocationExpressionSyntax _invocation;
        private readonly Document _document;

        public SearchAllWithScrollChangeCodeAction(
            Document document,
            InvocationExpressionSyntax invocation,
            string title)
        {
            _document = document;
            Title = title;
            _invocation = invocation;
        }

        public override string Title { get; }
        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var root = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            var model = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // The flagged node and its descendants are searched because the analyzer matches an
            // IElasticClient call that contains a SearchAllWithScrollAsync call anywhere beneath
            // it.
            var invocation = _invocation
                .DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .FirstOrDefault(syntax => syntax.GetCalledMethod().StartsWith(ObsoleteMethodName));

            // Without an enclosing block, such as in an expression-bodied member, there is nowhere
            // to insert the declaration, so the fix does nothing.
            var block = invocation?.FindFirstParent<BlockSyntax>();

            if (invocation is null || block is null)
                return _document;

            // The block's start position is passed because the new declaration is inserted as the
            // block's first statement.
            var variableName = UniqueNamingService.GetUniqueIdentifierName(model, RequestTypeName, block.Span.Start);

            if (string.IsNullOrEmpty(variableName))
                return _document;

            var localDeclaration = CreateLocalRequestDeclaration(invocation, variableName);

            // The new call takes two arguments: the request variable, then the original call's
            // last argument kept as written.
            var argumentsList = new ArgumentSyntax[]
            {
                SyntaxFactory.Argument(SyntaxFactory.IdentifierName(localDeclaration.Declaration.Variables.First().Identifier)),
                invocation.ArgumentList.Arguments.Last()
            };

            // The block is edited as a detached copy, and only then swapped into the root. This
            // works because root.ReplaceNode must receive the original block node that still
            // belongs to root.
            var blockWithChangedInvocation = block.ReplaceNode(invocation, GetChangedInvocation(invocation, argumentsList));

            // Prepend makes the declaration the first statement of the block, ahead of every
            // existing statement, not just the one holding the call.
            blockWithChangedInvocation = blockWithChangedInvocation.WithStatements(new SyntaxList<StatementSyntax>(blockWithChangedInvocation.Statements.Prepend(localDeclaration)));

            var newRoot = root.ReplaceNode(block, blockWithChangedInvocation)
                .AddUsingDirectives("Norrador.Core.Elastic.Models.Requests");

            return await _document
                .ReplaceNode(root, newRoot, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Keeps the receiver and generic argument, renames the method and replaces the whole
        /// argument list.
        /// </summary>
        private static InvocationExpressionSyntax GetChangedInvocation(
            InvocationExpressionSyntax invocation,
            IEnumerable<ArgumentSyntax> argumentsList)
            => invocation
                .WithMethodName(SearchAllWithPointInTimeAsyncMethodName, GetGenericArgumentName(invocation))
                .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(argumentsList)));

        /// <summary>
        /// Reads original arguments 0 to 4, so the original call is expected to have at least five
        /// arguments. Arguments 0 and 1 keep their places, and argument 2 moves to fifth position.
        /// Argument 3 is wrapped as the milliseconds of a TimeSpan: a source text of 500 becomes
        /// new TimeSpan(0, 0, 0, 0, 500).
        /// </summary>
        private static LocalDeclarationStatementSyntax CreateLocalRequestDeclaration(
            InvocationExpressionSyntax invocation,
            string variableName)
        {
            var originalArguments = invocation.ArgumentList.Arguments;

            var newArguments = new[]
            {
                originalArguments[0],
                originalArguments[1],
                SyntaxFactoryHelper.CreateArgument("TODO"),
                SyntaxFactoryHelper.CreateArgument($"new TimeSpan(0, 0, 0, 0, {originalArguments[3]})"),
                originalArguments[2],
                originalArguments[4]
            };

            return SyntaxFactoryHelper.LocalDeclaration(variableName, GetCreationExpression(newArguments));
        }

        private static ObjectCreationExpressionSyntax GetCreationExpression(IEnumerable<ArgumentSyntax> newArguments) => SyntaxFactory.ObjectCreationExpression(SyntaxFactory.IdentifierName(RequestTypeName))
            .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(newArguments)));

        /// <summary>
        /// For client.SearchAllWithScrollAsync&lt;Order&gt;(...) this returns "Order". When the
        /// callee is not a member access with a generic name, it returns an empty string.
        /// </summary>
        private static string GetGenericArgumentName(InvocationExpressionSyntax invocation)
        {
            if (invocation.Expression is not MemberAccessExpressionSyntax { Name: GenericNameSyntax genericName })
                return string.Empty;

            return genericName.TypeArgumentList.Arguments.FirstOrDefault()?.ToString();
        }
    }
}
