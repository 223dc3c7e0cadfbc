/*
 * Matches DateOnly.FromDateTime(x) and TimeOnly.FromDateTime(x) calls where x is a UTC-now access
 * accepted by UtcNowAccessExpressionParser. It works only through IsDesiredNode, since GetNodes
 * yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.DateTime.Parsers
{
	public class FromUtcDateTimeInvocationParser : ISyntaxNodesParser
	{
		private const string FromDateTimeMethodName = "FromDateTime";
		/// <summary>
		/// Compared against the receiver identifier's text, so an alias with another name does not
		/// match; a qualified receiver such as System.DateOnly already fails the
		/// IdentifierNameSyntax test.
		/// </summary>
		private static readonly string[] IdentifiersNames = { "DateOnly" , "TimeOnly" };
		private readonly ISyntaxNodesParser _utcNowParser = new UtcNowAccessExpressionParser();
		
		public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
		{
			return Enumerable.Empty<SyntaxNode>();
		}

		public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
		{
			if (node is not Microsoft.CodeAnalysis.CSharp.Syntax.InvocationExpressionSyntax invokedSyntax || !invokedSyntax.IsInvokeMethod(FromDateTimeMethodName))
			{
				return false;
			}

			// A call with no arguments gives null here and is rejected; only the first argument is
			// checked.
			var firstArgument = invokedSyntax.ArgumentList.Arguments.FirstOrDefault()?.Expression;
			if (firstArgument == null || !_utcNowParser.IsDesiredNode(firstArgument, semanticModel, cancellationToken))
			{
				return false;
			}

			// Example: DateOnly.FromDateTime(DateTime.UtcNow) passes every check and returns true.
			return (invokedSyntax.Expression as Microsoft.CodeAnalysis.CSharp.Syntax.MemberAccessExpressionSyntax)?.Expression is Microsoft.CodeAnalysis.CSharp.Syntax.IdentifierNameSyntax invokingStaticClassIdentifier &&
					IdentifiersNames.Contains(invokingStaticClassIdentifier.ToString());
		}
	}
}
