using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions.Parsers;

/// <summary>
/// Парсер дополнительных локаций
/// </summary>
public interface ISyntaxNodesLocator : ISyntaxNodesParser
{
    /// <summary>
    /// Разбор локаций из узла
    /// </summary>
    /// <param name="node">Узел синтаксического дерева</param>
    /// <param name="semanticModel">Семантическая модель от Roslyn</param>
    /// <param name="cancellationToken">Токен отмены</param>
    /// <returns>Перечисление локаций</returns>
    IEnumerable<Location> GetLocations
    (
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken
    );
}
