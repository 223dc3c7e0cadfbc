using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.CodeActions.Abstractions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    /// <inheritdoc />
    public class DomainModelRestoreMethodExistsCodeAction : AbstractDomainModelMethodExistsCodeAction
    {
        /// <inheritdoc />
        public DomainModelRestoreMethodExistsCodeAction(
            Document document,
            TypeDeclarationSyntax domainModel,
            DocumentationTextProvider documentationProvider,
            string title)
            : base(document, domainModel, documentationProvider, title)
        {
        }

        /// <inheritdoc />
        protected override string MethodName => "Restore";

        /// <inheritdoc />
        protected override string SummaryText => "Восстановить";
    }
}
