using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет конструкторы внутри моделей
    /// </summary>
    public class DomainModelConstructorExistsParser : AbstractDomainModelParser
    {
        /// <summary>
        /// Модель, в которой не объявлен ни один конструктор
        /// </summary>
        protected override bool IsDesiredDomainModel(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            node is TypeDeclarationSyntax type && !type.Members.OfType<ConstructorDeclarationSyntax>().Any();
    }
}
