using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Utils;

/// <summary>
/// Словарь описания типов
/// </summary>
public static class TypesDescriptionDictionary
{
    /// <summary>
    /// Keys are simple type names without namespace or arity, so any type with a matching name gets
    /// the description, whatever its namespace.
    /// </summary>
    private static readonly Dictionary<string, string> TypesDescriptions = new()
    {
        {"CancellationToken", "Токен отмены операции"},
        {"IServiceCollection", "Коллекция сервисов для регистрации в DI"},
        {"IApplicationBuilder", "Сервис настройки пайплайна запросов"},
        {"IConfiguration", "Конфигурация приложения"},
        {"IHealthChecksBuilder", "Сервис проверки работоспособности"},
        {"INorradorUtcTimeService", "Сервис работы с датой и временем UTC в Norrador."},
        {"Stream", "Файл"},
    };

    /// <summary>
    /// Keys are the generic type's simple name; the description is completed with a reference to
    /// the first type argument.
    /// </summary>
    private static readonly Dictionary<string, string> GenericTypesDescriptions = new()
    {
        {"IQueryable", "Запрос для сущности"},
    };

    /// <summary>
    /// Возвращает описание для типа, если найдено, в противном случае пустую строку.
    /// </summary>
    /// <param name="type">Тип</param>
    public static string GetTypeDescription(ITypeSymbol type)
    {
        if (type == null)
        {
            return string.Empty;
        }

        // Generic descriptions win over plain ones, so a generic type whose simple name is also a
        // plain key still gets the argument-aware text.
        var result =  GetGenericDescription(type);

        if (!string.IsNullOrEmpty(result))
        {
            return result;
        }

        return TypesDescriptions.TryGetValue(type.Name, out var description) ? description : string.Empty;
    }

    /// <summary>
    /// Возвращает описание для типа, если найдено, в противном случае пустую строку.
    /// В случае если тип дженерик например IQueryable, то возвращает описание с его аргументами.
    /// </summary>
    /// <param name="typeSymbol">Тип</param>
    private static string GetGenericDescription(ISymbol typeSymbol)
    {
        if (typeSymbol is not INamedTypeSymbol namedTypeSymbol || !namedTypeSymbol.IsGenericType)
        {
            return string.Empty;
        }

        if (!GenericTypesDescriptions.TryGetValue(typeSymbol.Name, out var name))
        {
            return string.Empty;
        }

        var symbol = namedTypeSymbol.TypeArguments.FirstOrDefault();
        if (symbol == null)
        {
            return string.Empty;
        }

        // A type parameter cannot be a cref target, so it is emitted as typeparamref; e.g.
        // IQueryable<T> gives "Запрос для сущности <typeparamref name="T" />".
        return symbol is ITypeParameterSymbol
            ? $"{name} <typeparamref name=\"{symbol.Name}\" />"
            : $"{name} <see cref=\"{symbol}\" />";
    }
}
