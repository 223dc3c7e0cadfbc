/*
 * Rewrites DateOnly.FromDateTime(...) or TimeOnly.FromDateTime(...) into a member of the injected
 * UTC time service, picking the member by the receiver identifier's text.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.DateTime.CodeActions
{
	public class FromUtcDateTimeInvocationCodeAction : AbstractUtcTimeServiceInjectionCodeAction<InvocationExpressionSyntax>
	{
		public FromUtcDateTimeInvocationCodeAction(Document document, InvocationExpressionSyntax node, string title) : base(document, node, title)
		{
		}

		protected override SyntaxNode GetChangedNode(string instanceName)
		{
			// A bare call, or a qualified receiver such as System.DateOnly, does not fit this
			// shape and yields null.
			if (Node is not
				{
					Expression: MemberAccessExpressionSyntax
					{
						Expression: IdentifierNameSyntax identifierName,
					}
				})
			{
				return null;
			}

			// Example: DateOnly.FromDateTime(DateTime.UtcNow) with instanceName _utcTimeService
			// gives _utcTimeService.CurrentDate; an identifier not in the map gives an empty name
			// and so null.
			var utcTimeMemberName = GetUtcTimeMemberName(identifierName.ToString());
			return string.IsNullOrEmpty(utcTimeMemberName) ? null : SyntaxFactoryHelper.SimpleMemberAccessExpression(instanceName, utcTimeMemberName);
		}

		private static string GetUtcTimeMemberName(string identifierName)
		{
			var dictionary = new Dictionary<string, string>
			{
				{ "DateOnly", "CurrentDate" },
				{ "TimeOnly", "CurrentTime" },
			};

			return dictionary.TryGetValue(identifierName, out var memberName) ? memberName : string.Empty;
		}
	}
}
