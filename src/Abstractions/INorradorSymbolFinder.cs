using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions;

/// <summary>
/// Интерфейс для поиска символов Norrador
/// </summary>
public interface INorradorSymbolFinder
{
    /// <summary>
    /// Поиск символов Norrador
    /// </summary>
    /// <param name="node">Корневой узел анализируемого кода</param>
    /// <param name="semanticModel">Семантическая модель анализируемого кода</param>
    /// <param name="cancellationToken">Токен отмены операции асинхронного поиска</param>
    /// <returns>Перечисление сущностей представляющих найденые символы Norrador</returns>
    IEnumerable<ISymbol> GetSymbols
    (
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken
    );
}
