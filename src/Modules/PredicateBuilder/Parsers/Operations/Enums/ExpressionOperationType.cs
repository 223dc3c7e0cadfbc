namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

/// <summary>
/// Типы операции с выражениями
/// </summary>
public enum ExpressionOperationType
{
    /// <summary>
    /// Не равно
    /// </summary>
    NotEquals,

    /// <summary>
    /// Равно
    /// </summary>
    Equals,

    /// <summary>
    /// Меньше чем
    /// </summary>
    LessThan,

    /// <summary>
    /// Меньше или равно
    /// </summary>
    LessThanOrEquals,

    /// <summary>
    /// Больше чем
    /// </summary>
    GreaterThan,

    /// <summary>
    /// Больше или равно
    /// </summary>
    GreaterThanOrEquals,

    /// <summary>
    /// Принадлежность в
    /// </summary>
    ContainsIn,

    /// <summary>
    /// Содержит
    /// </summary>
    Contains,

    /// <summary>
    /// Не принадлежит в
    /// </summary>
    NotContainsIn,

    /// <summary>
    /// Не содержит
    /// </summary>
    NotContains,

    /// <summary>
    /// Начинается с
    /// </summary>
    StartsWith,

    /// <summary>
    /// Не начинается с
    /// </summary>
    NotStartsWith,

    /// <summary>
    /// Оканчивается на
    /// </summary>
    EndsWith,

    /// <summary>
    /// Не оканчивается на
    /// </summary>
    NotEndsWith,

    /// <summary>
    /// Любой в коллекции
    /// </summary>
    Any,

    /// <summary>
    /// Равно "true"
    /// </summary>
    BeTrue,

    /// <summary>
    /// Равно "false"
    /// </summary>
    BeFalse,

    /// <summary>
    /// Равно "null"
    /// </summary>
    BeNull,

    /// <summary>
    /// Не равно "null"
    /// </summary>
    NotBeNull,

    /// <summary>
    /// И
    /// </summary>
    And,

    /// <summary>
    /// Или
    /// </summary>
    Or,

    /// <summary>
    /// Конструкция построителей выражения SetActual
    /// </summary>
    SetActual,

    /// <summary>
    /// Конструкция построителей выражения SetActualFor
    /// </summary>
    SetActualFor,

    /// <summary>
    /// Проверка строки на пустое значение
    /// </summary>
    IsNullOrWhiteSpace,

    /// <summary>
    /// Не проверка строки на пустое значение
    /// </summary>
    IsNotNullOrWhiteSpace,

    /// <summary>
    /// Конструкция построителей выражения WithIdentifier
    /// </summary>
    WithIdentifier,

    /// <summary>
    /// Проверка значения по системному идентификатору
    /// </summary>
    HasValueFor,

    /// <summary>
    /// Не проверка значения по системному идентификатору
    /// </summary>
    NotHasValueFor,

    /// <summary>
    /// Неизвестная операция
    /// </summary>
    Unknown,
}
