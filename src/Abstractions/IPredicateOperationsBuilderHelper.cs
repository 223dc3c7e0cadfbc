using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Abstractions;

/// <summary>
/// Интерфейс класса-помощника для парсинга операций билдера предиката
/// </summary>
public interface IPredicateOperationsBuilderHelper
{
    /// <summary>
    /// Условие на равенство
    /// </summary>
    /// <param name="node">Анализируемый узел</param>
    /// <typeparam name="TType">Тип, к которому применяется условие</typeparam>
    /// <returns>True, если условие выполняется</returns>
    bool IsEqualsOfType<TType>(SyntaxNode node);

    /// <summary>
    /// Является конструктором вызова метода SetActual предиката билдера предиката
    /// </summary>
    /// <param name="binaryLeft">Левый узел</param>
    /// <param name="binaryRight">Правый узел</param>
    /// <returns>True, если условие выполняется</returns>
    bool IsSetActualCondition(SyntaxNode binaryLeft, SyntaxNode binaryRight);

    /// <summary>
    /// Является конструктором вызова метода SetActualFor предиката билдера предиката
    /// </summary>
    /// <param name="binaryLeft">Левый узел</param>
    /// <param name="binaryRight">Правый узел</param>
    /// <returns>True, если условие выполняется</returns>
    bool IsSetActualForCondition(SyntaxNode binaryLeft, SyntaxNode binaryRight);

    /// <summary>
    /// Является конструктором вызова метода WithIdentifier предиката билдера предиката
    /// </summary>
    /// <param name="binaryLeft">Левый узел</param>
    /// <returns>True, если условие выполняется</returns>
    bool IsWithIdentifierCondition(SyntaxNode binaryLeft);

    /// <summary>
    /// Проверяет обращение к свойству HasValue Nullable'a
    /// </summary>
    /// <param name="node">Проверяемый узел</param>
    /// <returns>True, если условие выполняется</returns>
    bool IsNullableHasValueAccess(SyntaxNode node);

    /// <summary>
    /// Проверяет совместимость типов значений для вызова метода Contains
    /// </summary>
    /// <param name="selector">Левый узел (свойство)</param>
    /// <param name="value">Правый узел (значение)</param>
    /// <returns>True, если типы совместимы для вызова метода Contains</returns>
    bool IsContainsCompatibleTypes(SyntaxNode selector, SyntaxNode value);

    /// <summary>
    /// Проверяет совместимость типов значений для вызова отрицательного метода Contains
    /// </summary>
    /// <param name="selector">Левый узел (свойство)</param>
    /// <param name="value">Правый узел (значение)</param>
    /// <returns>True, если типы совместимы для вызова отрицательного метода Contains</returns>
    bool IsContainsInCompatibleTypes(SyntaxNode selector, SyntaxNode value);

    /// <summary>
    /// Проверяет, является ли тип выражения коллекцией
    /// </summary>
    /// <param name="node">Выражение</param>
    /// <returns>True, если выражение является коллекцией</returns>
    bool IsCollection(SyntaxNode node);

    /// <summary>
    /// Проверяет, является ли тип выражения билдером для предиката
    /// </summary>
    /// <param name="identifier">Выражение</param>
    /// <returns>True, если выражение является билдером для предиката</returns>
    bool IsPredicateBuilder(SyntaxNode identifier);
}
