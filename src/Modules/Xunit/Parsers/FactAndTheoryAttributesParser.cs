/*
 * Finds Fact and Theory attributes that have neither a DisplayName nor a Skip named argument.
 * Attributes with no parentheses at all also match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Xunit.Parsers
{
	public class FactAndTheoryAttributesParser : CommonAttributesParser
	{
		protected override IEnumerable<string> AttributeArgumentNames => new[] { "DisplayName", "Skip" };

		protected override IEnumerable<string> AttributeNames => new[] { "Fact", "Theory" };

		/// <summary>
		/// [Fact] and [Fact()] match. [Fact(Skip = "x")] and [Theory(DisplayName = "")] do not,
		/// whatever the value is.
		/// </summary>
		public override bool IsDesiredNodeInternal(AttributeSyntax node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
			node.ArgumentList == null || !node.ArgumentList.Arguments.Any(IsDisplayNameOrSkipArgument);

		private bool IsDisplayNameOrSkipArgument(AttributeArgumentSyntax argument)
		{
			if (argument.NameEquals == null)
			{
				return false;
			}

			var argumentName = argument.NameEquals.Name.ToString();
			// Names are compared with an exact, case-sensitive ordinal match. Positional arguments
			// were already rejected above.
			return AttributeArgumentNames.Any(x => argumentName.Equals(x, StringComparison.Ordinal));
		}
	}
}
