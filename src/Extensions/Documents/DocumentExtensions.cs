/*
 * Roslyn Document helpers for code fixes. Change runs an edit callback through a DocumentEditor
 * and returns the changed document, and both ReplaceNode and AddUsingsIfNotExist go through it.
 * The lookup helpers fetch the compilation unit root, the first type declaration beneath it, or a
 * semantic model built from the project's compilation. Each lookup returns null when a step yields
 * nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

#pragma warning disable RS1035

namespace Norrador.Core.Analyzers.Extensions.Documents
{
    public static class DocumentExtensions
    {
        public static async Task<Document> Change(
            this Document document,
            Action<Microsoft.CodeAnalysis.Editing.DocumentEditor>? changeAction,
            CancellationToken cancellationToken
        )
        {
            // A null action skips creating an editor and hands back the same document unchanged.
            if (null == changeAction)
                return document;

            var editor = await Microsoft.CodeAnalysis.Editing.DocumentEditor.CreateAsync(document, cancellationToken).ConfigureAwait(false);
            changeAction(editor);
            // Each call creates a fresh editor, so the nodes given to the callback must belong to
            // this document's current tree, and the edits take effect only when the changed
            // document is produced here.
            return editor.GetChangedDocument();
        }

        public static async Task<CompilationUnitSyntax?> GetCompilationUnit(this Document document, CancellationToken cancellationToken)
        {
            if (document == null)
                return null;

            SyntaxTree? tree = await document.GetSyntaxTreeAsync(cancellationToken).ConfigureAwait(false);
            if (tree == default)
                return null;

            SyntaxNode? root = await tree.GetRootAsync(cancellationToken).ConfigureAwait(false);
            // The as cast gives null for a root of any other node type.
            return root as CompilationUnitSyntax;
        }

        public static async Task<TypeDeclarationSyntax?> GetTypeDeclaration(this Document document, CancellationToken cancellationToken)
        {
            var unit = await document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // A null unit short-circuits to a null result.
            return unit?.FindDown<TypeDeclarationSyntax>();
        }

        public static async Task<SemanticModel?> GetSemanticModelAsync(this Document document, CancellationToken cancellationToken)
        {
            if (document == null)
                return null;

            var compilation = await document.Project.GetCompilationAsync(cancellationToken).ConfigureAwait(false);
            var root = await document.GetSyntaxRootAsync(cancellationToken).ConfigureAwait(false);
            if (compilation == null || root == null)
                return null;

            // The model comes from the whole project's compilation, bound to this document's tree,
            // so symbols from other project files resolve.
            return compilation.GetSemanticModel(root.SyntaxTree);
        }

        public static async Task<Document> AddUsingsIfNotExist(this Document document, CancellationToken cancellationToken, params string[] usingNamespaces)
        {
            var unit = await document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);

            var newUnit = unit!.AddUsingDirectives(usingNamespaces);

            // The whole compilation unit is swapped for the new one in a single editor pass.
            return await document.Change(editor => editor.ReplaceNode(unit!, newUnit), cancellationToken).ConfigureAwait(false);
        }

        public static async Task<Document> ReplaceNode(
            this Document document,
            SyntaxNode node,
            SyntaxNode newNode,
            CancellationToken cancellationToken
        )
            => await document.Change(editor => editor.ReplaceNode(node, newNode), cancellationToken).ConfigureAwait(false);
    }
}
