using Microsoft.CodeAnalysis;
using System.Collections.Generic;
using System.Threading;

namespace Norrador.Core.Analyzers.Abstractions.Parsers;

/// <summary>
/// Парсер синтаксического дерева.
/// </summary>
public interface ISyntaxNodesParser
{
    /// <summary>
    /// Проверяет, является ли данный узел синтаксическим деревом определенного типа и его содержимое.
    /// </summary>
    /// <param name="node">Узел синтаксическоего дерева.</param>
    /// <param name="semanticModel">Информация, о семантике проекта.</param>
    /// <param name="cancellationToken">Токен для остановки работы.</param>
    /// <returns>bool - является ли данный узел синтаксическим деревом определенного типа и его содержимое.</returns>
    bool IsDesiredNode
    (
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken
    );

    /// <summary>
    /// Получение узлов делевого синтаксиса для анализа.
    /// </summary>
    /// <param name="node">Предыдущий узел синтаксиса, способного содержать целевые узлы.</param>
    /// <param name="semanticModel">Информация, о семантике проекта.</param>
    /// <param name="cancellationToken">Токен для остановки работы.</param>
    /// <returns>Collection - узлы целевого синтасиса.</returns>
    IEnumerable<SyntaxNode> GetNodes
    (
        SyntaxNode node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken
    );
}
