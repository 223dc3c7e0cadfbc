/*
 * Fixes the settings AbstractServiceInjectionCodeAction needs to inject INorradorUtcTimeService.
 * Subclasses supply only the replacement node and pass the document, node and title through the
 * constructor.
 */
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.CodeActions;

namespace Norrador.Core.Analyzers.Modules.DateTime.CodeActions
{
	/// <summary>
	/// Shared settings for fixes that inject INorradorUtcTimeService as field _utcTimeService and
	/// add the Norrador.Core.Hosting.NorradorTime namespace.
	/// </summary>
	public abstract class AbstractUtcTimeServiceInjectionCodeAction<TNode> : AbstractServiceInjectionCodeAction<TNode> where TNode : SyntaxNode
	{
		protected override string SearchingFieldTypeName => "INorradorUtcTimeService";
		
		/// <summary>
		/// Reuses SearchingFieldTypeName, so the field type searched for and the type injected
		/// cannot drift apart.
		/// </summary>
		protected override string InjectingTypeName => SearchingFieldTypeName;

		protected override string AdditionalNamespace => "Norrador.Core.Hosting.NorradorTime";
		
		protected override string SummaryText => "Сервис работы с датой и временем UTC в Norrador.";
		
		protected override string FieldName => "_utcTimeService";

		protected AbstractUtcTimeServiceInjectionCodeAction(Document document, TNode node, string title) : base(document, node, title)
		{
		}
	}
}
