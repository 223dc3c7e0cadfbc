/*
 * Answers semantic questions about the expressions in a predicate-builder chain: whether a
 * receiver is a builder, whether an operand has a given type, whether a comparison matches the
 * EntityState, Id or HasValue patterns, and whether Contains or In operands have matching item
 * types. IsPredicateBuilder stores the builder's entity type in a field. IsWithIdentifierCondition
 * reads that field, and GetNodeType uses it to resolve member paths such as x.Address.City against
 * the entity type before it falls back to the semantic model. For this reason, the receiver check
 * comes before the other checks on the same chain.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers
{
	/// <inheritdoc />
	public class PredicateOperationsBuilderHelper : IPredicateOperationsBuilderHelper
	{
		/// <summary>
		/// The entity type argument found by IsPredicateBuilder. While it is null, GetNodeType
		/// skips the nested-member lookup.
		/// </summary>
		private ITypeSymbol _predicateBuilderGenericType;

		/// <summary>
		/// Every type lookup in this helper goes through this one model and the token below.
		/// </summary>
		private readonly SemanticModel _semanticModel;
		private readonly CancellationToken _cancellationToken;

		/// <summary>
		///		Create <see cref="PredicateOperationsBuilderHelper"/>.
		/// </summary>
		/// <param name="semanticModel">
		///		Semantic model.
		/// </param>
		/// <param name="cancellationToken">
		///		Cancellation token.
		/// </param>
		public PredicateOperationsBuilderHelper(SemanticModel semanticModel,
			CancellationToken cancellationToken)
		{
			_semanticModel = semanticModel;
			_cancellationToken = cancellationToken;
		}

		/// <inheritdoc />
		public bool IsPredicateBuilder(SyntaxNode identifier)
		{
			// All available predicate builders with "IsFactory" parameter
			var builderTypeNamesIsFactory = new Dictionary<string, bool>
			{
				{ "INorradorPredicateBuilder", false },
				{ "INorradorPredicateBuilderFactory", true }
			};

			// Arrays, type parameters and unresolved types cannot be builders.
			if (GetNodeType(identifier) is not INamedTypeSymbol identifierSymbol)
				return false;

			// TryGetValue writes this flag each time Any tests a type. Any stops at the first
			// match, so the flag ends up holding the value for the matched name.
			var isFactory = false;

			// Types match by simple name only. The identifier's own type is tested after all of
			// its base types.
			var builderNameExistInTypes = identifierSymbol.GetAllBaseTypes(withFullHierarchy: true)
				.Append(identifierSymbol)
				.Any(type => builderTypeNamesIsFactory.TryGetValue(type.Name, out isFactory));

			if (!builderNameExistInTypes)
				return false;

			// Examples: for INorradorPredicateBuilder<Order>, the stored type is Order. For the
			// factory, the type comes from the surrounding Create call.
			_predicateBuilderGenericType = GetPredicateBuilderTypeArgument(identifierSymbol, identifier, isFactory);

			return true;
		}

		/// <inheritdoc />
		public bool IsEqualsOfType<TType>(SyntaxNode node)
		{
			var nodeTypeInfo = GetNodeType(node);

			if (nodeTypeInfo is null)
				return false;

			var type = typeof(TType);

			// When TType is or implements IEnumerable<>, any generic collection node matches and
			// element types are not compared. For example, TType string counts as enumerable
			// because it implements IEnumerable<char>.
			if (IsEnumerable(type) && nodeTypeInfo.IsGenericCollection())
				return true;

			return _semanticModel.IsType(nodeTypeInfo, type);
		}

		/// <inheritdoc />
		public bool IsSetActualCondition(SyntaxNode binaryLeft, SyntaxNode binaryRight)
		{
			// The left operand must resolve to int before its text is checked.
			if (!IsEqualsOfType<int>(binaryLeft))
				return false;

			var right = binaryRight.ToString();

			// The check is textual: "x.EntityState == EntityState.Actual" and "x.EntityState == 1"
			// both pass, and any right side whose text ends in ".Actual" is accepted.
			return binaryLeft.ToString().EndsWith(".EntityState", StringComparison.Ordinal) &&
			       (right.EndsWith(".Actual", StringComparison.Ordinal) || right.Equals("1", StringComparison.Ordinal));
		}

		/// <inheritdoc />
		public bool IsSetActualForCondition(SyntaxNode binaryLeft, SyntaxNode binaryRight) =>
			IsSetActualCondition(binaryLeft, binaryRight) &&
			binaryLeft.ToString().Count(c => c == '.') > 1;

		/// <inheritdoc />
		public bool IsWithIdentifierCondition(SyntaxNode binaryLeft)
		{
			// The entity type must have a generic base type or interface whose original definition
			// is named IEntityId somewhere in its hierarchy.
			var hasIEntityIdInterface = _predicateBuilderGenericType.GetAllBaseTypes(withFullHierarchy: true)
				.Any(x => x.IsGenericType && x.OriginalDefinition.Name.Equals("IEntityId", StringComparison.Ordinal));

			if (!hasIEntityIdInterface)
				return false;

			// The check is textual, so "x.Parent.Id" also passes.
			return binaryLeft.ToString().EndsWith(".Id", StringComparison.Ordinal);
		}

		/// <inheritdoc />
		public bool IsNullableHasValueAccess(SyntaxNode node)
		{
			// Only a member access named HasValue can qualify.
			if (node is not MemberAccessExpressionSyntax memberAccess || !memberAccess.Name.ToString().Equals("HasValue", StringComparison.Ordinal))
				return false;

			var nodeTypeInfo = GetNodeType(memberAccess.Expression);

			// An unresolved receiver type gives null here, which compares unequal, so the result
			// is false.
			return nodeTypeInfo?.NullableAnnotation == NullableAnnotation.Annotated;
		}

		/// <inheritdoc />
		public bool IsContainsCompatibleTypes(SyntaxNode selector, SyntaxNode value)
		{
			// A value that is itself a collection cannot be the argument of Contains.
			if (IsCollection(value))
				return false;

			// Can contains be invoked
			var itemTypes = GetExpressionTypes(selector, value);

			if (itemTypes is null)
				return false;

			var (selectorType, valueType) = itemTypes.Value;

			// Item types are compared by name, not by symbol. Example: the selector x.Tags of type
			// List<string> becomes string, which matches the value "a".
			if (!selectorType.Name.Equals(valueType.Name, StringComparison.Ordinal))
				return false;

			// A collection selector passes, and so does a string selector (a substring Contains).
			// Any other scalar selector fails.
			return IsCollection(selector) || _semanticModel.IsTypeOf<string>(selectorType);
		}

		/// <inheritdoc />
		public bool IsContainsInCompatibleTypes(SyntaxNode selector, SyntaxNode value)
		{
			var itemTypes = GetExpressionTypes(selector, value);

			if (itemTypes is null)
				return false;

			// The value must be an array or a generic collection. Example: x.Id of type int
			// against int[] ids compares int with int.
			var collectionType = GetCollectionType(itemTypes.Value.valueItem);

			if (collectionType is null)
				return false;

			// Compatibility of item type in collection and compared value
			return itemTypes.Value.selectorItem.Name.Equals(collectionType.Name, StringComparison.Ordinal);
		}

		/// <inheritdoc />
		public bool IsCollection(SyntaxNode node)
		{
			var nodeTypeInfo = GetNodeType(node);

			if (nodeTypeInfo is null)
				return false;

			return nodeTypeInfo is IArrayTypeSymbol || nodeTypeInfo.IsGenericCollection();
		}

		/// <summary>
		/// Returns the element type: the first type argument of a generic collection, or the
		/// element type of an array.
		/// </summary>
		private static ITypeSymbol GetCollectionType(ITypeSymbol typeSymbol)
		{
			if (typeSymbol.IsGenericCollection())
				return typeSymbol.GetTypeArguments().First();

			if (typeSymbol is IArrayTypeSymbol symbol)
				return symbol.ElementType;

			// Returns null for a non-collection, so callers can keep the original type.
			return null;
		}

		private (ITypeSymbol selectorItem, ITypeSymbol valueItem)? GetExpressionTypes(SyntaxNode selector, SyntaxNode value)
		{
			var selectorType = GetNodeType(selector);
			var valueType = GetNodeType(value);

			if (selectorType is null || valueType is null)
				return null;

			// Only the selector is unwrapped to its item type. The value keeps its full type,
			// because each caller handles it differently.
			selectorType = GetCollectionType(selectorType) ?? selectorType;

			return (selectorType, valueType);
		}

		private ITypeSymbol GetNodeType(SyntaxNode node)
		{
			if (node is null)
				return null;

			// Literals have no symbol, so their type comes from the type info.
			if (node is LiteralExpressionSyntax)
				return _semanticModel.GetTypeInfo(node, _cancellationToken).Type;

			// Remove cast expression
			// ((string)model.Member) => model.Member
			if (node is CastExpressionSyntax cast)
				node = cast.Expression;

			// Removing the cast means the member's own type is returned, not the cast target. If
			// the invocation's type cannot be resolved, the code falls through to the symbol
			// lookup.
			if (node is InvocationExpressionSyntax invocation &&
				TryGetInvocationType(invocation) is { } type)
				return type;

			// Try find expression type inside generic predicate builder type
			// Nested objects has generic type
			if (node is not MemberAccessExpressionSyntax memberAccess || _predicateBuilderGenericType is null)
				return _semanticModel.GetSymbolInfo(node, _cancellationToken).Symbol?.GetSymbolType();

			// The member path is looked up on the entity type first, because members reached
			// through the lambda parameter may not bind directly.
			var nestedMemberType = FindMemberTypeInGenericType(memberAccess, _predicateBuilderGenericType);

			if (nestedMemberType is not null)
				return nestedMemberType;

			// Falls back to the symbol lookup when the path does not resolve on the entity type.
			return _semanticModel.GetSymbolInfo(node, _cancellationToken).Symbol?.GetSymbolType();
		}

		private static ITypeSymbol FindMemberTypeInGenericType(MemberAccessExpressionSyntax accessExpression, ITypeSymbol typeSymbol)
		{
			// Skip(1) drops the lambda parameter. Example: "x.Address.City" becomes Address, then
			// City. A segment such as "Count()" matches no member and yields null.
			var memberAccesses = accessExpression.ToString().Split('.').Skip(1);

			return FindMemberType(memberAccesses, typeSymbol);
		}

		private static ITypeSymbol FindMemberType(IEnumerable<string> members, ITypeSymbol typeSymbol)
		{
			var memberAccesses = members.ToList();

			// An exhausted path returns the type reached so far, and a null type carries null up
			// through the recursion.
			if (!memberAccesses.Any() || typeSymbol is null)
				return typeSymbol;

			// Takes the first member with that name and moves one level deeper with its type.
			var nestedMember = typeSymbol.GetMembers(memberAccesses.First()).FirstOrDefault()?.GetSymbolType();

			return FindMemberType(memberAccesses.Skip(1), nestedMember);
		}

		private ITypeSymbol TryGetInvocationType(ExpressionSyntax invocation)
		{
			string[] selectorMethodsNames =
			{
				"Select",
				"SelectMany",
				"First",
				"FirstOrDefault",
				"Single",
				"SingleOrDefault"
			};

			// Searches the invocation and all its descendants for the first selector-method call
			// whose first argument is a single-parameter lambda.
			var lambda = invocation.DescendantNodesAndSelf().OfType<InvocationExpressionSyntax>()
				.Where(x => selectorMethodsNames.Contains(x.GetCalledMethod()) && x.ArgumentList.Arguments.FirstOrDefault()?.Expression is SimpleLambdaExpressionSyntax)
				.Select(x => x.ArgumentList.Arguments.FirstOrDefault()?.Expression as SimpleLambdaExpressionSyntax)
				.FirstOrDefault();

			// No lambda
			if (lambda is null)
				return _semanticModel.GetSymbolInfo(invocation, _cancellationToken).Symbol?.GetSymbolType();

			// The lambda body's member path is resolved against the builder's entity type. A body
			// that is not a member access gives null.
			if (lambda.ExpressionBody is MemberAccessExpressionSyntax accessExpression &&
				FindMemberTypeInGenericType(accessExpression, _predicateBuilderGenericType) is { } type)
				return type;

			// Type resolve not supported
			return null;
		}

		private ITypeSymbol GetPredicateBuilderTypeArgument(ISymbol typeSymbol,
			SyntaxNode identifier, bool isFactory)
		{
			// A plain builder carries the entity type as its own first type argument.
			if (!isFactory)
				return typeSymbol.GetTypeArguments().FirstOrDefault();

			// Predicate builder factory
			var createInvocation = identifier.FindParentsUntil<InvocationExpressionSyntax>(node =>
					node is not InvocationExpressionSyntax invocation ||
					!invocation.IsInvokeMethod("Create"))
				.FirstOrDefault();

			// For a factory, the nearest enclosing Create invocation among the identifier's
			// ancestors supplies the method symbol whose first type argument is the entity type.
			var createMethodSymbol = createInvocation is not null
				? _semanticModel.GetSymbolInfo(createInvocation, cancellationToken: _cancellationToken).Symbol
				: null;

			return createMethodSymbol.GetTypeArguments().FirstOrDefault();
		}

		/// <summary>
		/// True when the runtime type is or implements IEnumerable&lt;&gt;. For example, string and
		/// int[] give true, and int gives false.
		/// </summary>
		private static bool IsEnumerable(Type type) => type.GetInterfaces().Append(type).Any(t =>
			t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
	}
}
