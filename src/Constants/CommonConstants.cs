namespace Norrador.Core.Analyzers.Constants;

/// <summary>
/// База общих констант.
/// </summary>
public static class CommonConstants
{
    /// <summary>
    /// Имя общего интерфейса логгера.
    /// </summary>
    public const string LoggerCommonInterfaceName = "ILogger";

    /// <summary>
    /// Имя метода логгера уровня Fatal.
    /// </summary>
    public const string SerilogFatalMethodName = "Fatal";

    /// <summary>
    /// Имя уровня логжирования Critical Microsoft.
    /// </summary>
    public const string MicrosoftCriticalLogLevelName = "Critical";

    /// <summary>
    /// Пространство имен типа службы работы с датой и временем.
    /// </summary>
    public const string NorradorTimeNamespace = "Norrador.Core.Hosting.NorradorTime";

    /// <summary>
    /// Имя интерфейса службы работы с датой и временем
    /// </summary>
    public const string NorradorTimeInterfaceName = "INorradorTimeService";

    /// <summary>
    /// Имя интерфейса UTC службы работы с датой и временем
    /// </summary>
    public const string NorradorUtcTimeInterfaceName = "INorradorUtcTimeService";

    /// <summary>
    /// Текст summary для интерфейса службы работы с датой и временем UTC
    /// </summary>
    public const string NorradorUtcTimeInterfaceSummaryText =
        "Сервис работы с датой и временем UTC в Norrador.";

    /// <summary>
    /// Маркер ключевого слова `#region`
    /// </summary>
    public const string RegionStartMarker = "#region";

    /// <summary>
    /// Пространство имен объявления System.Threading.
    /// </summary>
    public const string SystemThreadingNamespaceName = "System.Threading";

    /// <summary>
    /// Имя типа CancellationToken.
    /// </summary>
    public const string CancellationTokenTypeName = "CancellationToken";

    /// <summary>
    /// Имя параметра по умолчанию для CancellationToken.
    /// </summary>
    public const string DefaultCancellationTokenParameterName = "token";

    /// <summary>
    /// Ключевое слово "default".
    /// </summary>
    public const string DefaultValueKeyword = "default";

    /// <summary>
    /// Имя атрибута события источника тестов.
    /// </summary>
    public const string GenerateTestCaseCollectorAttributeName =
        "GenerateTestCaseCollector";

    /// <summary>
    /// Пространство имен события источника тестов.
    /// </summary>
    public const string TestCaseCollectorNamespace = "Norrador.Core.TestCaseCollector";

    /// <summary>
    /// Имя GenerateTestCaseCollectorAttribute.
    /// </summary>
    public const string GenerateTestCaseCollectorAttributeFullName =
        TestCaseCollectorNamespace + "." + "GenerateTestCaseCollectorAttribute";

    /// <summary>
    /// Пространство имен объявления Microsoft.Extensions.DependencyInjection.
    /// </summary>
    public const string MicrosoftExtensionsDependencyInjectionNamespace =
        "Microsoft.Extensions.DependencyInjection";

    /// <summary>
    /// Пространство имен методов расширения перечислений.
    /// </summary>
    public const string NorradorCoreExtensionsEnumerableExtensionsNamespace =
        "Norrador.Core.Extensions.EnumerableExtensions";

    /// <summary>
    /// Built from the namespace constant, giving
    /// "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions".
    /// </summary>
    public const string EnumerableExtensionsFullName =
        NorradorCoreExtensionsEnumerableExtensionsNamespace + "." + "EnumerableExtensions";

    /// <summary>
    /// Пространство имен методов расширения строк.
    /// </summary>
    public const string NorradorCoreExtensionsStringExtensionsNamespace =
        "Norrador.Core.Extensions.StringExtensions";

    /// <summary>
    /// Полное имя методов расширения строк.
    /// </summary>
    public const string StringExtensionsFullName =
        NorradorCoreExtensionsStringExtensionsNamespace + "." + "StringExtensions";

    /// <summary>
    /// Пространство имен методов расширения построителя предиката.
    /// </summary>
    public const string NorradorCorePredicateBuilderExtensionsNamespace =
        "Norrador.Core.PredicateBuilder.Extensions";

    /// <summary>
    /// Пространство имен запросов к Elasticsearch.
    /// </summary>
    public const string NorradorCoreElasticModelsRequestsNamespace =
        "Norrador.Core.Elastic.Models.Requests";

    /// <summary>
    /// Пространство имен моделей данных.
    /// </summary>
    public const string NorradorCoreDataModelsBaseModelsNamespace =
        "Norrador.Core.DataModels.BaseModels";

    /// <summary>
    /// Пространство имен построителей предиката.
    /// </summary>
    public const string NorradorCorePredicateBuilderNamespace =
        "Norrador.Core.PredicateBuilder";

    /// <summary>
    /// Имя интерфейса фабрики построителя предиката.
    /// </summary>
    public const string NorradorPredicateBuilderFactoryInterfaceName =
        "INorradorPredicateBuilderFactory";

    /// <summary>
    /// Имя интерфейса построителя предиката.
    /// </summary>
    public const string NorradorPredicateBuilderInterfaceName = "INorradorPredicateBuilder";

    /// <summary>
    /// Текст summary для интерфейса фабрики построителя предиката
    /// </summary>
    public const string NorradorPredicateBuilderFactorySummaryText =
        "Фабрика для создания построителя предикатов";

    /// <summary>
    /// Имя пространства Annotations анализатора 'R#'.
    /// </summary>
    public const string JetBrainsAnnotationsNamespace = "JetBrains.Annotations";

    /// <summary>
    /// Пространство имен "FluentValidation".
    /// </summary>
    public const string FluentValidationNamespace = "FluentValidation";

    /// <summary>
    /// Пространство имен "FluentValidation.TestHelper".
    /// </summary>
    public const string FluentValidationTestHelperNamespace =
        FluentValidationNamespace + "." + "TestHelper";

    /// <summary>
    /// Пространство имен "Xunit".
    /// </summary>
    public const string XunitNamespace = "Xunit";

    /// <summary>
    /// Пространство имен объявления System.
    /// </summary>
    public const string SystemNamespaceName = "System";

    /// <summary>
    /// Пространство имен объявления System.Linq.
    /// </summary>
    public const string SystemLinqNamespaceName = "System.Linq";

    /// <summary>
    /// Пространство имен объявления System.Runtime.CompilerServices.
    /// </summary>
    public const string SystemRuntimeCompilerServicesNamespace =
        "System.Runtime.CompilerServices";

    /// <summary>
    /// Пространство имен объявления Microsoft.Extensions.Logging.
    /// </summary>
    public const string MicrosoftExtensionsLoggingNamespace =
        "Microsoft.Extensions.Logging";

    /// <summary>
    /// Пространство имен объявления Xunit.Abstractions.
    /// </summary>
    public const string XunitAbstractionsNamespace = "Xunit.Abstractions";

    /// <summary>
    /// Имя интерфейса объявления ITestOutputHelper.
    /// </summary>
    public const string TestOutputHelperInterfaceName = "ITestOutputHelper";

    /// <summary>
    /// Имя интерфейса доменной модели.
    /// </summary>
    public const string NorradorDomainModelInterfaceMetadataName =
        "Norrador.Core.BaseDomainModels.Interfaces.INorradorDomainModel";

    /// <summary>
    /// Пространство имен атрибутов авторизации.
    /// </summary>
    public const string NorradorCoreAuthAttributesNamespace = "Norrador.Core.Auth.Attributes";

    /// <summary>
    /// Пространство имен атрибутов авторизации.
    /// </summary>
    public const string MicrosoftAspNetCoreAuthorizationNamespace =
        "Microsoft.AspNetCore.Authorization";

    /// <summary>
    /// Пространство имен кэширования в памяти.
    /// </summary>
    public const string NorradorCoreMemoryCacheNamespace =
        "Norrador.Core.MemoryCache";

    /// <summary>
    /// Пространство имен кэширования в памяти.
    /// </summary>
    public const string MicrosoftExtensionsCachingMemoryNamespace =
        "Microsoft.Extensions.Caching.Memory";
}
