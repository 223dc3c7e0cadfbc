/*
 * Replaces any flagged member access, whatever its receiver, with instanceName.CurrentDateTime, so
 * DateTime.UtcNow with _utcTimeService becomes _utcTimeService.CurrentDateTime; both the UtcNow
 * and the X.Now code fixes create it.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.DateTime.CodeActions
{
	public class UtcNowAccessExpressionCodeAction : AbstractUtcTimeServiceInjectionCodeAction<MemberAccessExpressionSyntax>
	{
		private const string CurrentDateTimeName = "CurrentDateTime";
		
		public UtcNowAccessExpressionCodeAction(Document document, MemberAccessExpressionSyntax node, string title) : base(document, node, title)
		{
		}

		protected override SyntaxNode GetChangedNode(string instanceName) =>
			SyntaxFactoryHelper.SimpleMemberAccessExpression(instanceName, CurrentDateTimeName);
	}
}
