/*
 * Builds a code action that puts a named DisplayName argument with an empty string value at the
 * front of one attribute's argument list. It returns the document with that attribute node
 * replaced. The title is also used as the equivalence key.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;

namespace Norrador.Core.Analyzers.Modules.Xunit.CodeActions
{
	public class AddXunitAttributeArgumentCodeAction : CodeAction
	{
		private const string ArgumentName = "DisplayName";

		private readonly AttributeSyntax _attribute;
		private readonly Document _document;

		public AddXunitAttributeArgumentCodeAction(Document document,
			AttributeSyntax attribute,
			string title)
		{
			_document = document;
			_attribute = attribute;
			Title = title;
		}

		public override string Title { get; }

		/// <summary>
		/// Roslyn uses the equivalence key to group matching actions, for example in fix-all. Here
		/// every action with the same title counts as the same fix.
		/// </summary>
		public override string EquivalenceKey => Title;

		protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
		{
			var newArgument = SyntaxFactory.AttributeArgument
				(
					SyntaxFactory.LiteralExpression(SyntaxKind.StringLiteralExpression, SyntaxFactory.Literal(string.Empty))
				)
				.WithNameEquals(SyntaxFactory.NameEquals(SyntaxFactory.IdentifierName(ArgumentName)));
			// A bare attribute such as [Fact] has a null ArgumentList, so an empty list is created
			// for it. The result is then [Fact(DisplayName = "")].
			var argumentList = _attribute.ArgumentList ?? SyntaxFactory.AttributeArgumentList();
			// Inserting at index 0 keeps the existing arguments in their order. For example,
			// [Theory(Skip = "x")] becomes [Theory(DisplayName = "", Skip = "x")].
			var newArguments = argumentList.WithArguments(argumentList.Arguments.Insert(0, newArgument));
			return await _document.ReplaceNode(_attribute, _attribute.WithArgumentList(newArguments), cancellationToken).ConfigureAwait(false);
		}
	}
}
