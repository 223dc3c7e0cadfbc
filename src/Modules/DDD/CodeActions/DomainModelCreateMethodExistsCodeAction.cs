using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.CodeActions.Abstractions;
using Norrador.Core.Analyzers.Services;

namespace Norrador.Core.Analyzers.Modules.DDD.CodeActions
{
    /// <inheritdoc />
    public class DomainModelCreateMethodExistsCodeAction : AbstractDomainModelMethodExistsCodeAction
    {
        /// <inheritdoc />
        public DomainModelCreateMethodExistsCodeAction(
            Document document,
            TypeDeclarationSyntax domainModel,
            DocumentationTextProvider documentationProvider,
            string title)
            : base(document, domainModel, documentationProvider, title)
        {
        }

        /// <inheritdoc />
        protected override string MethodName => "Create";

        /// <inheritdoc />
        protected override string SummaryText => "Создать";
    }
}
