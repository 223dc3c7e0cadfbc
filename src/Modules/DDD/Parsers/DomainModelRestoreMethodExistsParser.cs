using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;


namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет Restore методы в моделях
    /// </summary>
    public class DomainModelRestoreMethodExistsParser : AbstractDomainModelInitializationMethodExistsParser
    {
        /// <inheritdoc />
        protected override string MethodName => "Restore";
    }
}
