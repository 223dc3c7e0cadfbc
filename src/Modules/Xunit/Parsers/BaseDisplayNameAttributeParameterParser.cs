/*
 * Finds Fact and Theory attributes that carry a named DisplayName argument whose literal value
 * passes a check chosen by a subclass. The base class finds the argument and takes the text
 * between the quotes. The empty parser matches values that are empty or only whitespace. The
 * non-Cyrillic parser matches values that are non-empty and contain no Cyrillic letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Xunit.Parsers
{
	public abstract class BaseDisplayNameAttributeParameterParser : CommonAttributesParser
	{
		protected override IEnumerable<string> AttributeArgumentNames => new[] { "DisplayName" };

		protected override IEnumerable<string> AttributeNames => new[] { "Fact", "Theory" };

		public override bool IsDesiredNodeInternal(AttributeSyntax node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
			node.ArgumentList != null && node.ArgumentList.Arguments.Any(IsExpectedAttributeArgument);

		private bool IsExpectedAttributeArgument(AttributeArgumentSyntax argument)
		{
			// Positional arguments are never matched; only the DisplayName = ... form counts.
			if (argument.NameEquals == null)
			{
				return false;
			}

			var argumentName = argument.NameEquals.Name.ToString();
			var isExpectedArgumentName = AttributeArgumentNames.Any(x => argumentName.Equals(x, StringComparison.Ordinal));
			if (!isExpectedArgumentName)
			{
				return false;
			}

			// Values that are not literals, such as constants, nameof or interpolated strings, are
			// skipped.
			if (!(argument.Expression is LiteralExpressionSyntax literalExpression))
			{
				return false;
			}

			// The literal's text still includes its quotes, so every double quote is removed. For
			// example, "Тест" gives Тест, and "" gives an empty string.
			var argumentValue = literalExpression.ToString().Replace("\"", string.Empty);
			return IsExpectedArgumentValue(argumentValue);
		}

		protected abstract bool IsExpectedArgumentValue(string argumentValue);
	}

	public class DisplayNameAttributeParameterEmptyParser : BaseDisplayNameAttributeParameterParser
	{
		protected override bool IsExpectedArgumentValue(string argumentValue) => string.IsNullOrWhiteSpace(argumentValue);
	}

	public class DisplayNameAttributeParameterNonCyrillicValueParser : BaseDisplayNameAttributeParameterParser
	{
		/// <summary>
		/// "Adds user" has no Cyrillic letter and matches. "Добавляет" does not match. An empty
		/// value is left to the empty parser.
		/// </summary>
		protected override bool IsExpectedArgumentValue(string argumentValue) =>
			!string.IsNullOrEmpty(argumentValue) && !Regex.Match(argumentValue, "\\p{IsCyrillic}").Success;
	}
}
