/*
 * Recognizes X.UtcNow accesses where X is an identifier spelled DateTime, or an identifier whose
 * resolved type is named INorradorTimeService; the base parser is given UtcNow as the member name.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.DateTime.Parsers
{
	public class UtcNowAccessExpressionParser : CommonMemberAccessParser
	{
		private const string DateTimeStructName = "DateTime";
		
		protected override string InstanceName => string.Empty;

		protected override IEnumerable<string> MemberNames => new[] { "UtcNow" };

		public override bool IsDesiredNodeInternal(MemberAccessExpressionSyntax node, SemanticModel semanticModel, CancellationToken cancellationToken)
		{
			// A qualified receiver such as System.DateTime fails here, as does any node for which
			// HasStaticParents is true.
			if (node.Expression is not IdentifierNameSyntax identifierName || node.HasStaticParents())
			{
				return false;
			}

			// Accepted on text alone, without consulting the semantic model; any identifier
			// spelled DateTime counts.
			if (identifierName.ToString().Equals(DateTimeStructName, System.StringComparison.Ordinal))
			{
				return true;
			}
			
			if (semanticModel.GetSymbolInfo(identifierName, cancellationToken).Symbol?.GetSymbolType() is not INamedTypeSymbol namedTypeSymbol)
			{
				return false;
			}
			
			// Otherwise the receiver's type must be named INorradorTimeService, compared ordinally
			// by simple name.
			return namedTypeSymbol.Name.Equals("INorradorTimeService", System.StringComparison.Ordinal);
		}
	}
}
