/*
 * Finds methods that return a task type but whose names lack the Async suffix. GetNodes scans
 * every descendant of a type declaration, nested types included, and IsDesiredNode checks a single
 * node; both use IsAsyncMethodWithoutSuffix. That check runs the syntactic name test first and
 * only then asks the semantic model for the method and type symbols.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System.Linq;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    public partial class AsyncMethodsParser : ISyntaxNodesParser
    {
        private const string AsyncSuffix = "Async";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if(!(node is TypeDeclarationSyntax typeDeclaration))
                return Array.Empty<SyntaxNode>();

            return typeDeclaration.DescendantNodes()
                .Where(syntaxNode => IsAsyncMethodWithoutSuffix(syntaxNode, semanticModel, cancellationToken));
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            IsAsyncMethodWithoutSuffix(node, semanticModel, cancellationToken);

        /// <summary>
        /// A method qualifies only if its name can take the suffix, it lies in a Norrador namespace,
        /// it returns a task type, its name lacks the suffix, and every same-named member in its
        /// base types has source.
        /// </summary>
        private static bool IsAsyncMethodWithoutSuffix(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if(!(node is MethodDeclarationSyntax methodDeclaration))
                return false;
            // The enclosing type is found here but resolved to a symbol only after the cheaper
            // checks pass.
            var typeSyntax = methodDeclaration.FindFirstParent<TypeDeclarationSyntax>();

            if(!CanHaveAsyncSuffix(methodDeclaration))
                return false;

            var methodSymbol = semanticModel.GetDeclaredSymbol(methodDeclaration, cancellationToken);
            // A method is rejected if it has no symbol, lies outside a Norrador namespace, or has
            // a type (per GetSymbolType) that IsTask does not accept.
            if(methodSymbol == null ||
               (!methodSymbol.InNorradorNamespace()) ||
                (!methodSymbol.GetSymbolType().IsTask(semanticModel)))
                return false;

            var typeSymbol = semanticModel.GetDeclaredSymbol(typeSyntax, cancellationToken);
            // The suffix test is ordinal and case-sensitive, so LoadASYNC or Loadasync is still
            // reported while LoadAsync is not.
            return MethodIsInternalDeclared(typeSymbol, methodSymbol) &&
                   (!methodDeclaration.Identifier.Text.EndsWith(AsyncSuffix, StringComparison.Ordinal));
        }

        /// <summary>
        /// The name is the method's own to change: not the entry point, not an override and not an
        /// explicit interface implementation.
        /// </summary>
        private static bool CanHaveAsyncSuffix(MethodDeclarationSyntax method) =>
            !method.Identifier.ValueText.Equals("Main", StringComparison.Ordinal) &&
            !method.Modifiers.Any(SyntaxKind.OverrideKeyword) &&
            method.ExplicitInterfaceSpecifier is null;

        /// <summary>
        /// Gathers members named like the method from all base types. All is true on an empty set,
        /// so a method with no same-named base member passes. A method named like a member of a
        /// base type that has no source, such as a referenced library class, fails.
        /// </summary>
        private static bool MethodIsInternalDeclared(ISymbol type, ISymbol method)
        {
            if(!(type is ITypeSymbol typeSymbol) ||
                !(method is IMethodSymbol methodSymbol))
                return false;

            var sameNamedBaseMembers = typeSymbol.GetAllBaseTypes()
                .SelectMany(x => x.GetMembers(methodSymbol.Name))
                .Where(x => x != null);
            return sameNamedBaseMembers.All(x => x.DeclaringSyntaxReferences.Any());
        }
    }
}
