using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет конструкторы внутри моделей
    /// </summary>
    public class DomainModelConstructorExistsParser : AbstractDomainModelParser
    {
    }
}
