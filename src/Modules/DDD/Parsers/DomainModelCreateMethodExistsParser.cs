using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет Create методы в моделях с публичными конструкторами
    /// </summary>
    public class DomainModelCreateMethodExistsParser : AbstractDomainModelInitializationMethodExistsParser
    {
        /// <inheritdoc />
        protected override string MethodName => "Create";
    }
}
