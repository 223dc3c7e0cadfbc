using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories;

/// <summary>
/// Фабрика дляы создания операций из вызова методов
/// </summary>
public interface IInvocationOperationFactory
{
    /// <summary>
    /// Создание операции из вызова метода
    /// </summary>
    /// <param name="invocation">Вызов метода</param>
    OperationPropertyModel Create(InvocationExpressionSyntax invocation);

    /// <summary>
    /// Контроль доступности операции для создания из вызова метода
    /// </summary>
    /// <param name="invocation">Вызов метода</param>
    bool IsSupportedInvocation(InvocationExpressionSyntax invocation);
}
