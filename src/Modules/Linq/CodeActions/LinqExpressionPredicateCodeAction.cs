/*
 * Rewrites a Linq call whose first argument is a lambda so the lambda moves into a local builder
 * made from a factory, and the call receives builder.Build() instead. GetChangedDocumentAsync
 * finds the enclosing method and picks names for the local and the factory member. It builds the
 * declaration from the element type of the queried collection, then rewrites the method body,
 * turning an expression body into a block. Any step that cannot proceed returns the document
 * unchanged. When the unit has no factory declaration, a factory member is injected into the
 * enclosing type and its namespace is imported.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;
using Document = Microsoft.CodeAnalysis.Document;

namespace Norrador.Core.Analyzers.Modules.Linq.CodeActions
{
    public class LinqExpressionPredicateCodeAction : Microsoft.CodeAnalysis.CodeActions.CodeAction
    {
        /// <summary>
        /// Default name passed to GetFactoryInstanceName for the factory member.
        /// </summary>
        private const string PredicateFactoryVariableName = "_predicateFactory";
        /// <summary>
        /// Default name handed to UniqueNamingService for the local builder variable.
        /// </summary>
        private const string DefaultPredicateName = "predicate";
        /// <summary>
        /// The call being rewritten; it must come from the tree of _document, since the ReplaceNode
        /// calls below locate it by identity.
        /// </summary>
        private readonly InvocationExpressionSyntax _invocation;
        private readonly Microsoft.CodeAnalysis.Document _document;

        public LinqExpressionPredicateCodeAction(Document document, InvocationExpressionSyntax invocation, string title)
        {
            _document = document;
            _invocation = invocation;
            Title = title;
        }

        public override string Title { get; }
        /// <summary>
        /// Using the title as equivalence key puts every fix of this kind in one group for fix-all.
        /// </summary>
        public override string EquivalenceKey => Title;

        protected override async Task<Microsoft.CodeAnalysis.Document> GetChangedDocumentAsync(
            CancellationToken cancellationToken)
        {
            var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
            // Looked up by name in the unit; null means the factory member has to be injected
            // afterwards.
            var predicateFactoryDeclaration = unit.FindExistingDeclaration("INorradorPredicateBuilderFactory");
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);

            // Calls outside any method declaration, such as in constructors or property accessors,
            // leave the document unchanged.
            var parentMethod = _invocation.FindFirstParent<MethodDeclarationSyntax>();
            if (parentMethod == null)
                return _document;

            // A block body takes precedence; the container's start position is where the builder
            // name is checked for clashes.
            var parentContainer = parentMethod.Body ??
                                  (SyntaxNode)parentMethod.ExpressionBody;

            if (parentContainer == null)
                return _document;

            var predicateBuilderInstanceName =
                UniqueNamingService.GetUniqueIdentifierName(semanticModel, "INorradorPredicateBuilder",
                    parentContainer.Span.Start, DefaultPredicateName);
            var predicateFactoryInstanceName =
                GetFactoryInstanceName(unit, predicateFactoryDeclaration, semanticModel);
            // An empty name for either the factory or the builder stops the fix.
            if (string.IsNullOrEmpty(predicateFactoryInstanceName) || string.IsNullOrEmpty(predicateBuilderInstanceName))
                return _document;


            // Built from the original _invocation before the method is rewritten, because both the
            // lambda text and the collection type are read from it.
            var predicateDeclaration = GetPredicateLocalDeclaration(predicateFactoryInstanceName,
                predicateBuilderInstanceName, semanticModel, cancellationToken);
            if (predicateDeclaration == null)
                return _document;

            var changedMethod = GetChangedParentMethod(parentMethod, predicateBuilderInstanceName, predicateDeclaration,
                semanticModel, cancellationToken);
            if (changedMethod == null)
                return _document;

            // parentMethod still belongs to unit, so the replacement finds it; the type name is
            // read from the original _invocation, not from newUnit.
            var newUnit = unit.ReplaceNode(parentMethod, changedMethod);
            var typeName = _invocation.FindFirstParent<TypeDeclarationSyntax>()?.Identifier.ValueText;
            // The factory member and its using are added only when the unit declares no
            // INorradorPredicateBuilderFactory yet.
            if (predicateFactoryDeclaration == null && !string.IsNullOrEmpty(typeName))
            {
                newUnit = InjectFactory(newUnit, predicateFactoryInstanceName, typeName);
                newUnit = newUnit.AddUsingDirectives("Norrador.Core.PredicateBuilder");
            }

            return await _document.ReplaceNode(unit, newUnit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the method with a block body holding the declaration before the rewritten call,
        /// or null when the symbol or the new body is unavailable. The expression body and its
        /// semicolon are cleared because a method cannot keep both.
        /// </summary>
        private MethodDeclarationSyntax GetChangedParentMethod(
            MethodDeclarationSyntax method,
            string localBuilderName,
            StatementSyntax predicate,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var symbol = method.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken);
            if (symbol == null)
                return null;

            // Block-bodied methods get the declaration beside the statement holding the call;
            // expression-bodied ones become a two-statement block.
            var body = method.ExpressionBody == null
                ? GetChangedBlockSyntax(method.Body, localBuilderName, predicate)
                : CreateFromExpressionBody(symbol, method.ExpressionBody, localBuilderName, predicate);

            return body == null
                ? null
                : method.WithExpressionBody(null)
                    .WithSemicolonToken(default)
                    .WithBody(body);
        }

        private BlockSyntax CreateFromExpressionBody(
            ISymbol methodSymbol,
            ArrowExpressionClauseSyntax body,
            string localBuilderName,
            StatementSyntax predicate)
        {
            if (body == null)
                return null;

            // Works because body came from the same tree as _invocation.
            var expression = body.Expression.ReplaceNode(_invocation, GetChangedInvocation(localBuilderName));
            // For example, IQueryable<Order> Get() => q.Where(x => x.A) becomes a block whose
            // first statement declares the builder and whose second is return
            // q.Where(predicate.Build()); a method with no return type gets an expression
            // statement instead.
            var statement = methodSymbol.IsMethodWithReturnType()
                ? (StatementSyntax)SyntaxFactory.ReturnStatement(expression)
                : SyntaxFactory.ExpressionStatement(expression);
            return SyntaxFactory.Block(new List<StatementSyntax> { predicate, statement });
        }

        private BlockSyntax GetChangedBlockSyntax(
            BlockSyntax parentBlock,
            string localBuilderName,
            StatementSyntax predicate)
        {
            // The nearest statement that sits in a block takes the declaration, so a call nested in
            // an if, using or foreach block is rewritten too; without one nothing is changed.
            var invocationParent = _invocation.Ancestors().OfType<StatementSyntax>()
                .FirstOrDefault(x => x.Parent is BlockSyntax);
            if (invocationParent?.Parent is not BlockSyntax block || parentBlock == null)
                return null;

            // The call is replaced at its index first, then the declaration is inserted at that
            // same index so it lands just before the rewritten statement: [a, s, b] with s at
            // index 1 becomes [a, s', b], then [a, decl, s', b].
            var statements = block.Statements.ToList();
            var parentStatementIndex = statements.IndexOf(invocationParent);

            statements[parentStatementIndex] =
                invocationParent.ReplaceNode(_invocation, GetChangedInvocation(localBuilderName));
            statements.Insert(parentStatementIndex, predicate);
            var changedBlock = block.WithStatements(SyntaxFactory.List(statements));
            // When the call sits in a nested block, that block is swapped inside the method body;
            // block comes from the same tree as parentBlock, so ReplaceNode can find it.
            return block == parentBlock ? changedBlock : parentBlock.ReplaceNode(block, changedBlock);
        }

        /// <summary>
        /// Keeps every argument but the first and puts builder.Build() in front. With builder name
        /// predicate, Where(x =&gt; x.Id &gt; 0) becomes Where(predicate.Build()), and
        /// FirstOrDefaultAsync(x =&gt; x.Id &gt; 0, token) keeps token as its second argument.
        /// </summary>
        private InvocationExpressionSyntax GetChangedInvocation(string localBuilderName)
        {
            return _invocation.WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(
                _invocation.ArgumentList.Arguments.Skip(1).Prepend(SyntaxFactory.Argument(
                    SyntaxFactory.ParseExpression($"{localBuilderName}.Build()"))))));
        }

        private LocalDeclarationStatementSyntax GetPredicateLocalDeclaration(
            string factoryName,
            string builderName,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // The parser admits only calls whose first argument is a simple lambda; the lambda's
            // text is pasted into the And call.
            var predicate = (_invocation.ArgumentList.Arguments.First().Expression as LambdaExpressionSyntax)!;

            var typeSymbol = GetCollectionType(_invocation, semanticModel, cancellationToken);
            if (typeSymbol == null)
                return null;

            // Example: factory _predicateFactory, element type Order and lambda x => x.Total > 0
            // give _predicateFactory.Create<Order>().And(x => x.Total > 0); only the simple type
            // name is written.
            var declaration = $"{factoryName}.Create<{typeSymbol.Name}>().And({predicate})";

            return SyntaxFactoryHelper.LocalDeclaration(builderName, SyntaxFactory.ParseExpression(declaration));
        }

        /// <summary>
        /// Takes the first expression under the call, in document order, that has a known type, and
        /// returns the element type for an array, else that type's first type argument, or null.
        /// For orders.Where(x =&gt; x.Total &gt; 0) with orders typed IQueryable&lt;Order&gt;, this
        /// yields Order.
        /// </summary>
        private static ITypeSymbol GetCollectionType(
            SyntaxNode invocation,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var collectionTypes = from expressionNode in invocation.DescendantNodes().OfType<ExpressionSyntax>()
                let type = semanticModel.GetTypeInfo(expressionNode, cancellationToken).Type
                where type != null && type is not IErrorTypeSymbol
                select type;
            // Arrays carry their element type separately, not as a type argument.
            if (collectionTypes.FirstOrDefault() is IArrayTypeSymbol arrayType)
                return arrayType.ElementType;
            var collectionType = collectionTypes.FirstOrDefault();

            return collectionType?.GetTypeArguments().FirstOrDefault();
        }

        /// <summary>
        /// Passes the existing factory declaration, which may be null, and the default member name
        /// to UniqueNamingService.
        /// </summary>
        private static string GetFactoryInstanceName(
            SyntaxNode unit,
            MemberDeclarationSyntax declarationSyntax,
            SemanticModel semanticModel) =>
            UniqueNamingService.GetMemberInstanceName(
                unit,
                declarationSyntax,
                semanticModel,
                "INorradorPredicateBuilderFactory",
                PredicateFactoryVariableName);

        /// <summary>
        /// Adds a member named instanceName and typed as the factory interface to the type named
        /// typeName through ObjectInjectionService, along with a descriptive text.
        /// </summary>
        private static CompilationUnitSyntax InjectFactory(CompilationUnitSyntax unit, string instanceName,
            string typeName)
        {
            var injectionService =
                new ObjectInjectionService(unit, typeName, "INorradorPredicateBuilderFactory", instanceName,
                    "Фабрика для создания построителя предикатов");
            return injectionService.Inject();
        }
    }
}
