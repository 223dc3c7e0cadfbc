/*
 * Rewrites a constructor parameter's type to IDbContextFactory<T>, taking T from the parameter
 * type's first type argument. The field or property the parameter initializes is rewritten the
 * same way, and CreateDbContext calls made on that member are rewritten too.
 * GetChangedDocumentAsync first derives the new type name, then CollectNodesAsync gathers all
 * affected nodes, and a single ReplaceNodes pass rewrites them: declarations get the new type, and
 * invocations lose their arguments. If no type name can be derived, the document is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.FindSymbols;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Database.CodeActions
{
    public partial class DesignTimeDbContextFactoryCodeAction : CodeAction
    {
        private const string DbContextFactoryTypeName = "IDbContextFactory";

        private readonly Document _document;
        /// <summary>
        /// This is the parameter being rewritten; both the enclosing constructor and the member it
        /// initializes are found from it.
        /// </summary>
        private readonly ParameterSyntax _parameter;

        public override string Title { get; }

        /// <summary>
        /// The key equals Title, so actions with the same title are treated as equivalent when
        /// fixes are applied in bulk.
        /// </summary>
        public override string EquivalenceKey => Title;

        public DesignTimeDbContextFactoryCodeAction(
            Document document,
            ParameterSyntax parameter,
            string title)
        {
            _document = document;
            _parameter = parameter;
            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);

            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            var newTypeName = GetNewTypeName(semanticModel, cancellationToken);

            // An empty name means the parameter type is not a named type, and returning the
            // original document makes the action do nothing.
            if (string.IsNullOrEmpty(newTypeName))
            {
                return _document;
            }

            var declarations = await CollectNodesAsync(semanticModel, cancellationToken).ConfigureAwait(false);

            // All nodes are replaced in one call because each replacement produces a new tree.
            // Nodes collected from the original tree could not be found in a tree that an earlier
            // replacement had already changed.
            var newUnit = unit.ReplaceNodes(declarations,
                (node, _) => GetChangedNode(node, newTypeName, semanticModel, cancellationToken));

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        private static SyntaxNode GetChangedNode(
            SyntaxNode node,
            string newTypeName,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            return node switch
            {
                PropertyDeclarationSyntax _ or
                    FieldDeclarationSyntax _ or
                    ParameterSyntax _ => node.ChangeDeclarationType(newTypeName),
                InvocationExpressionSyntax invocation => GetChangedInvocation(invocation, semanticModel, cancellationToken),
                _ => node
            };
        }

        /// <summary>
        /// IDbContextFactory.CreateDbContext takes no arguments, so the design-time ones are dropped.
        /// </summary>
        private static SyntaxNode GetChangedInvocation(
            InvocationExpressionSyntax invocation,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
            => invocation.WithArgumentList(SyntaxFactory.ArgumentList());

        private async Task<IEnumerable<SyntaxNode>> CollectNodesAsync(SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var constructor = _parameter.FindFirstParent<ConstructorDeclarationSyntax>();

            // The symbol returned here is used both to find CreateDbContext calls and to locate
            // its field or property declaration. When it is null, both steps yield nothing and
            // only the parameter is rewritten.
            var declarationSymbol = constructor.GetInitializedDeclaration(
                _parameter,
                semanticModel,
                cancellationToken);

            var invocations = await FindCreateDbContextInvocations(declarationSymbol, cancellationToken).ConfigureAwait(false);

            var initializedNode = await GetInitializedNodeAsync(declarationSymbol, cancellationToken);

            // A null member node is dropped here, which leaves the parameter and any invocations
            // that were found.
            return invocations
                .Append(_parameter)
                .Append(initializedNode)
                .Where(node => node != null);
        }

        private async Task<IEnumerable<SyntaxNode>> FindCreateDbContextInvocations(ISymbol declarationSymbol, CancellationToken cancellationToken)
        {
            if (declarationSymbol == null)
            {
                return Enumerable.Empty<SyntaxNode>();
            }

            var solution = _document.Project.Solution;

            var references = await SymbolFinder.FindReferencesAsync(
                declarationSymbol,
                solution,
                cancellationToken).ConfigureAwait(false);

            // Each reference location is mapped to its node and then climbed to an enclosing
            // invocation. Only invocations of CreateDbContext are kept, and a null result fails
            // the == true test.
            return references
                .SelectMany(x => x.Locations)
                .Select(x => FindInvocation(x.Location.SourceTree?
                    .GetRoot(cancellationToken)
                    .FindNode(x.Location.SourceSpan)))
                .Where(x => x?.IsInvokeMethod("CreateDbContext") == true);
        }

        /// <summary>
        /// Example: for _factory.CreateDbContext(args), the reference is the identifier _factory.
        /// Its parent is the member access, whose parent is the invocation, and that invocation is
        /// returned. If _factory is instead passed as an argument, the identifier's parent is an
        /// ArgumentSyntax, and null is returned.
        /// </summary>
        private static InvocationExpressionSyntax FindInvocation(SyntaxNode node)
        {
            //В зависимости от синтаксической структуры спускаемся по parent-у и ищем контекст вызова
            //метода CreateDbContext. Например, в первый раз разбираем parent от x.Location.FindNode().
            //Во втором разборе он будет уже объявлением переменной и нет смысла идти к invocation.
            //То же касается случая когда локация является contextVariableName.Property().CreateDbContext()
            return node switch
            {
                IdentifierNameSyntax _ or
                    MemberAccessExpressionSyntax _ or
                    VariableDeclarationSyntax _ or
                    VariableDeclaratorSyntax _ => FindInvocation(node.Parent),
                InvocationExpressionSyntax invocation => invocation,
                _ => null
            };
        }

        private static async Task<SyntaxNode> GetInitializedNodeAsync(ISymbol declarationSymbol, CancellationToken cancellationToken)
        {
            // A symbol with no source declarations, such as one from metadata, has no member node
            // to rewrite.
            if (declarationSymbol?.DeclaringSyntaxReferences.Any() != true)
            {
                return null;
            }

            // Only the first declaration is used. For a field, this is the variable declarator,
            // which is why the code climbs to the declaration that holds the type.
            var variable = await declarationSymbol.DeclaringSyntaxReferences[0]
                .GetSyntaxAsync(cancellationToken).ConfigureAwait(false);

            return variable.FindFirstParentOfTypes(
                typeof(FieldDeclarationSyntax),
                typeof(PropertyDeclarationSyntax));
        }

        private string GetNewTypeName(SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var symbol = semanticModel.GetNodeTypeSymbol(_parameter, cancellationToken);

            // Example: a parameter of type IDesignTimeDbContextFactory<AppDbContext> yields
            // IDbContextFactory<AppDbContext>. Only the argument's simple Name is used, so its
            // namespace is not written.
            return symbol is INamedTypeSymbol namedType
                ? $"{DbContextFactoryTypeName}<{namedType.TypeArguments[0].Name}>"
                : string.Empty;
        }
    }
}
