using Microsoft.CodeAnalysis;
using System.Threading;
using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Abstractions.Parsers;

/// <summary>
/// Общие методы для всех парсеров.
/// </summary>
/// <typeparam name="TSyntax">Тип парсера.</typeparam>
public interface ICommonParser<TSyntax>
    where TSyntax : SyntaxNode
{
    /// <summary>
    /// Проверяет, является ли данный узел синтаксическим деревом определенного типа и его содержимое.
    /// </summary>
    /// <param name="node">Узел синтаксическоего дерева.</param>
    /// <param name="semanticModel">Информация, о семантике проекта.</param>
    /// <param name="cancellationToken">Токен для остановки работы.</param>
    /// <returns>bool - является ли данный узел синтаксическим деревом определенного типа и его содержимое.</returns>
    bool IsDesiredNodeInternal
    (
        [NotNull] TSyntax node,
        SemanticModel semanticModel,
        CancellationToken cancellationToken
    );
}
