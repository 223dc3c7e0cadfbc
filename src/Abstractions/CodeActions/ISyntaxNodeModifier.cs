using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Abstractions.CodeActions;

/// <summary>
/// Модификатор узлов синтаксиса.
/// </summary>
public interface ISyntaxNodeModifier
{
    /// <summary>
    /// Изменение данного узла синтаксиса.
    /// </summary>
    /// <param name="originalNode">Оригинальный узел, который необходимо изменить.</param>
    /// <returns>Изменнный узел.</returns>
    SyntaxNode ChangeNode(SyntaxNode originalNode);
}
