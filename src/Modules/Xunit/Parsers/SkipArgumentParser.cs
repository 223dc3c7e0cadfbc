/*
 * Finds Fact and Theory attributes that have a named Skip argument whose literal value is empty
 * once its quotes are removed.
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
	public class SkipArgumentParser : CommonAttributesParser
	{
		protected override IEnumerable<string> AttributeArgumentNames => new[] { "Skip" };

		protected override IEnumerable<string> AttributeNames => new[] { "Fact", "Theory" };

		public override bool IsDesiredNodeInternal(AttributeSyntax node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
			node.ArgumentList != null && node.ArgumentList.Arguments.Any(IsEmptySkip);

		/// <summary>
		/// Skip = "" gives an empty string and matches. Skip = "x" does not. Skip = null has the
		/// text null, which is not empty, so it does not match. Non-literal values never match.
		/// </summary>
		private bool IsEmptySkip(AttributeArgumentSyntax argument)
		{
			if (argument.NameEquals == null)
			{
				return false;
			}

			var argumentName = argument.NameEquals.Name.ToString();
			// This uses a prefix test rather than equality, so any named argument whose name
			// starts with Skip is checked.
			return AttributeArgumentNames.Any(x => argumentName.StartsWith(x, StringComparison.Ordinal)) &&
			       argument.Expression is LiteralExpressionSyntax literalExpression &&
			       string.IsNullOrEmpty(literalExpression.ToString().Replace("\"", string.Empty));
		}
	}
}
