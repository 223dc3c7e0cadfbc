namespace Norrador.Core.Analyzers.Constants;

/// <summary>
/// Константы категорий отдельных анализаторов
/// </summary>
public static class AnalyzerCategoriesConstants
{
    /// <summary>
    /// Код главы "Работа с |аннотациями атрибутов|"
    /// </summary>
    public const string Annotations = "Norrador.Annotations";

    /// <summary>
    /// Код главы "Работа с |базой данных|"
    /// </summary>
    public const string Database = "Norrador.Database";

    /// <summary>
    /// Код главы "|Соглашения|"
    /// </summary>
    public const string CodeStyle = "Norrador.CodeStyle";

    /// <summary>
    /// Код главы "Написание |методов|"
    /// </summary>
    public const string Methods = "Norrador.Methods";

    /// <summary>
    /// Код главы "Работа с |внедрением зависимостей|"
    /// </summary>
    public const string DependencyInjection = "Norrador.DependencyInjection";

    /// <summary>
    /// Код главы "Написание |контроллеров|"
    /// </summary>
    public const string Controllers = "Norrador.Controllers";

    /// <summary>
    /// Код главы "Работа с |DDD|(Domain-Driven Design)"
    /// </summary>
    public const string DomainDrivenDesign = "Norrador.DDD";

    /// <summary>
    /// Код главы "Работа с |DateTime|"
    /// </summary>
    public const string DateTime = "Norrador.DateTime";

    /// <summary>
    /// Код главы "Работа с |Elasticsearch|"
    /// </summary>
    public const string Elasticsearch = "Norrador.Elasticsearch";

    /// <summary>
    /// Код главы "Работа с |логами|"
    /// </summary>
    public const string Logger = "Norrador.Logger";

    /// <summary>
    /// Код главы "Работа с последовательностью |асинхронных задач|"
    /// </summary>
    public const string Tasks = "Norrador.Tasks";

    /// <summary>
    /// Код главы "Написание |тестов|"
    /// </summary>
    public const string Tests = "Norrador.Tests";

    /// <summary>
    /// Код главы "|Документация| кода"
    /// </summary>
    public const string XmlDoc = "Norrador.XmlDoc";

    /// <summary>
    /// Код главы "Работа с градом |покрытия кода|"
    /// </summary>
    public const string CodeConventions = "Norrador.CodeConventions";

    /// <summary>
    /// Код главы "|Работа с типами|".
    /// </summary>
    public const string Types = "Norrador.Types";

    /// <summary>
    /// Код главы "Работа с методами расширения".
    /// </summary>
    public const string Extensions = "Norrador.Extensions";

    /// <summary>
    /// Код главы "Работа с выражениями LINQ".
    /// </summary>
    public const string Linq = "Norrador.Linq";

    /// <summary>
    /// Код главы "Работа с ресурсами системы".
    /// </summary>
    public const string Performance = "Norrador.Performance";
}
