/*
 * A code action that replaces each CancellationToken.None member access in a method body with the
 * name of the method's first CancellationToken parameter. If there is no such parameter, it uses
 * the name token, and it also adds a using for System.Threading. The document is returned
 * unchanged when the method has no block body, no semantic model is available, or nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.CodeActions {
    public class ReplaceCancellationTokenNoneCodeAction : CodeAction {
        private readonly Document _document;
        private readonly MethodDeclarationSyntax _method;
        public ReplaceCancellationTokenNoneCodeAction(Document document, MethodDeclarationSyntax method, string title) {
            _document = document;
            Title = title;
            _method = method;
        }
        public override string Title {
            get;
        }
        public override string EquivalenceKey =>Title;
        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken) {
            // An expression-bodied or abstract method has no Body, and returning early here also
            // keeps GetCancellationTokenNoneExpressions from reading a null Body.
            if (_method.Body == null) {
                return _document;
            }
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            if (semanticModel == null) {
                return _document;
            }
            var tokenNoneExpressions = GetCancellationTokenNoneExpressions(_method);
            if (!tokenNoneExpressions.Any()) {
                return _document;
            }
            // The parameter is found by its resolved type, so the semantic model is needed here
            // even though the matching of None is purely syntactic.
            var parameter = _method.GetParametersByType<CancellationToken>(semanticModel, cancellationToken).FirstOrDefault();
            var tokenName = parameter?.Identifier.ValueText ?? "token";
            var compilationUnit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // ReplaceNodes finds nodes by identity, so _method must come from the same syntax tree
            // as this document's compilation unit, or no replacement takes place.
            var newCompilationUnit = compilationUnit.ReplaceNodes(
                tokenNoneExpressions,
                (_, _) => SyntaxFactory.IdentifierName(tokenName));
            newCompilationUnit = newCompilationUnit.AddUsingDirectives("System.Threading");
            return await _document.ReplaceNode(compilationUnit, newCompilationUnit, cancellationToken)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Matches are chosen by syntax alone and include accesses inside nested lambdas. The list
        /// is built once so that the Any check and ReplaceNodes work on the same node instances.
        /// </summary>
        private static List<MemberAccessExpressionSyntax> GetCancellationTokenNoneExpressions([NotNull] BaseMethodDeclarationSyntax method)
            =>method.Body.DescendantNodes()
                .OfType<MemberAccessExpressionSyntax>()
                .Where(x => x.IsExpectedMemberAccess(nameof(CancellationToken), new[] { "None" }))
                .ToList();
    }
}
