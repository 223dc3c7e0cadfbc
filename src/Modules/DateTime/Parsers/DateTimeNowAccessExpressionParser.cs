using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Modules.DateTime.Parsers
{
	public class DateTimeNowAccessExpressionParser : CommonMemberAccessParser
	{
		protected override string InstanceName => string.Empty;

		protected override IEnumerable<string> MemberNames => new[] { "Now" };

		/// <summary>
		/// Matches X.Now only when X is a plain identifier whose resolved type is named
		/// INorradorTimeService; qualified or chained receivers are never matched.
		/// </summary>
		public override bool IsDesiredNodeInternal(MemberAccessExpressionSyntax node, SemanticModel semanticModel, CancellationToken cancellationToken)
		{
			if (node.Expression is not IdentifierNameSyntax identifierName)
			{
				return false;
			}

			if (semanticModel.GetSymbolInfo(identifierName, cancellationToken).Symbol?.GetSymbolType() is not INamedTypeSymbol namedTypeSymbol)
			{
				return false;
			}
			
			// The type name is compared ordinally without its namespace, so any type of that name
			// matches.
			return namedTypeSymbol.Name.Equals("INorradorTimeService", System.StringComparison.Ordinal);
		}
	}
}
