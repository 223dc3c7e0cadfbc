/*
 * Decides whether an invocation ends a predicate-builder call chain that makes at least one real
 * change, and returns the operations found for it. IsDesiredNode does the work: it rejects
 * anything that is not the outermost call in a chain, runs a SourceOperationsBuilder over the
 * chain and keeps the result in a field. GetOperations calls IsDesiredNode and then returns that
 * stored result. GetNodes returns nothing.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers
{
	/// <inheritdoc />
	public class PredicateBuilderParser : ISyntaxNodesParser
	{
		/// <summary>
		/// Holds the result of the most recent IsDesiredNode call; GetOperations reads it straight
		/// after calling IsDesiredNode, so it only describes the invocation checked last.
		/// </summary>
		private SourcePredicateOperations _operations;

		/// <inheritdoc />
		public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
			=> Enumerable.Empty<SyntaxNode>();

		/// <inheritdoc />
		public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
		{
			// Only invocations can start a chain; every other node kind is rejected at once.
			if (node is not InvocationExpressionSyntax invocation)
				return false;

			// Is the method call the last member access in chain
			if (invocation.Parent is MemberAccessExpressionSyntax && invocation.Parent.Parent is InvocationExpressionSyntax)
				return false;

			// A fresh helper is created for each check, so its stored entity type and semantic
			// model belong to this invocation only.
			var builder = new SourceOperationsBuilder(new PredicateOperationsBuilderHelper(semanticModel, cancellationToken));

			// Get all operations when invoke build method
			_operations = builder.GetOperations(invocation);

			// A null result means the builder recognised no operations in the chain.
			if (_operations is null)
				return false;

			// The node qualifies only if at least one operation key differs ordinally from
			// NoChangeKey; a chain whose keys are all NoChangeKey is rejected.
			return _operations.Operations.Any(x => !x.Key.Equals(SourcePredicateOperations.NoChangeKey, StringComparison.Ordinal));
		}

		/// <inheritdoc />
		public SourcePredicateOperations GetOperations(InvocationExpressionSyntax invocation,
			SemanticModel semanticModel, CancellationToken cancellationToken) =>
			IsDesiredNode(invocation, semanticModel, cancellationToken) ? _operations : null;
	}
}
