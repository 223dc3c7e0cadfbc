using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.CodeStyle.Parsers;
using Norrador.Core.Analyzers.Modules.DateTime.Parsers;
using Norrador.Core.Analyzers.Modules.Linq.Parsers;
using Norrador.Core.Analyzers.Modules.Logger.Parsers;
using Norrador.Core.Analyzers.Modules.Performance.Parsers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.Tasks.Parsers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers;

namespace Norrador.Core.Analyzers.Constants;

/// <summary>
/// Коды инспекций кода.
/// </summary>
public static class DiagnosticIdsConstants
{
    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="GetDiagnosticsFromNodeParser"/>;
    /// <see cref="HttpMethodsDiagnostics"/>;
    /// <see cref="SuppressMessageIssuesParser"/>;
    /// <see cref="SuppressMessageJustificationArgumentExistParser"/>;
    /// <see cref="SuppressMessageJustificationArgumentValidityParser"/></remarks>
    public const string UsedImplicitlyExpectedDiagnosticId = "NORRADOR01001";

    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="ObsoleteMethodDefinitionParser"/>.</remarks>
    public const string ObsoleteMethodDefinitionDiagnosticId = "NORRADOR01002";

    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="SuppressMessageAttributeAnalyzer"/>.</remarks>
    public const string SuppressMessageAttributeDiagnosticId = "NORRADOR01003";

    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="JustificationArgumentIssuesParser"/>.</remarks>
    public const string SuppressMessageAttributeJustificationArgumentExistDiagnosticId = "NORRADOR01004";

    /// <summary>
    /// Код анализируемой диагностики SuppressMessageAttributeJustificationArgumentValidityDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="JustificationArgumentValidityParser"/>.</remarks>
    public const string SuppressMessageAttributeJustificationArgumentValidDiagnosticId =
        "NORRADOR01005";

    /// <summary>
    /// Код анализируемой диагностики PragmaWarningDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="PragmaWarningParser"/>.</remarks>
    public const string PragmaWarningDiagnosticId = "NORRADOR01006";

    /// <summary>
    /// Код анализируемой диагностики PredicateBuilderDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ExpressionOperationsParser"/>;
    /// <see cref="ExpressionOperationInvocationParser"/>;
    /// <see cref="InvocationOperationModel"/>;
    /// <see cref="FunctionOperationBase"/>.</remarks>
    public const string PredicateBuilderDiagnosticId = "NORRADOR02001";

    /// <summary>
    /// Код анализируемой диагностики DesignTimeDbContextFactoryDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DesignTimeDbContextFactoryDiagnostics"/>.</remarks>
    public const string DesignTimeDbContextFactoryDiagnosticId = "NORRADOR02002";

    /// <summary>
    /// Код анализируемой диагностики AsNoTrackingDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="AsNoTrackingDiagnostics"/>.</remarks>
    public const string AsNoTrackingDiagnosticId = "NORRADOR02003";

    /// <summary>
    /// Код анализируемой диагностики AsyncSuffixDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="AsyncSuffixParser"/>.</remarks>
    public const string AsyncSuffixDiagnosticId = "NORRADOR03001";

    /// <summary>
    /// Код анализируемой диагностики IdentifierContainsCyrillicCharactersDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="IdentifierNameParser"/>.</remarks>
    public const string IdentifierContainsCyrillicCharactersDiagnosticId = "NORRADOR03002";

    /// <summary>
    /// Код анализируемой диагностики BlockBracesExpectedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="BlockBracesExpectedParser"/>.</remarks>
    public const string BlockBracesExpectedDiagnosticId = "NORRADOR03003";

    /// <summary>
    /// Код анализируемой диагностики NullEqualityExpressionsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="NullEqualityExpressionsParser"/>.</remarks>
    public const string NullEqualityExpressionsDiagnosticId = "NORRADOR03004";

    /// <summary>
    /// Код анализируемой диагностики GetAwaiterResultDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="TaskGetAwaiterResultParser"/>.</remarks>
    public const string GetAwaiterResultDiagnosticId = "NORRADOR03005";

    /// <summary>
    /// Код анализируемой диагностики AsyncEnumerableTypeDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="AsyncEnumerableTypeParser"/>.</remarks>
    public const string AsyncEnumerableTypeDiagnosticId = "NORRADOR03006";

    /// <summary>
    /// Код анализируемой диагностики RequiredPropertyInitializerDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="RequiredPropertyInitializerParser"/>.</remarks>
    public const string RequiredPropertyInitializerDiagnosticId = "NORRADOR03007";

    /// <summary>
    /// Код анализируемой диагностики CancellationTokenDoesNotExistDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CancellationTokenNotExistParser"/>.</remarks>
    public const string CancellationTokenDoesNotExistDiagnosticId = "NORRADOR04001";

    /// <summary>
    /// Код анализируемой диагностики CancellationTokenNoneDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CancellationTokenParser"/>.</remarks>
    public const string CancellationTokenNoneDiagnosticId = "NORRADOR04002";

    /// <summary>
    /// Код анализируемой диагностики EnumerableReturnNullDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EnumerableReturnNullParser"/>.</remarks>
    public const string EnumerableReturnNullDiagnosticId = "NORRADOR04003";

    /// <summary>
    /// Код анализируемой диагностики CancellationTokenAttributeDoesNotExistDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CancellationTokenAttributeNotExistParser"/>.</remarks>
    public const string CancellationTokenAttributeDoesNotExistDiagnosticId = "NORRADOR04004";

    /// <summary>
    /// Код анализируемой диагностики InterfaceImplementationsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DiInterfaceExistContractParser"/>.</remarks>
    public const string InterfaceImplementationsDiagnosticId = "NORRADOR05001";

    /// <summary>
    /// Код анализируемой диагностики ConstructorsDependencyInjectionDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DiConstructorPrivateOrProtectedParser"/>;
    /// <see cref="DiConstructorMultipleParser"/>;
    /// <see cref="DiConstructorActionWithServiceParser"/>.</remarks>
    public const string ConstructorsDependencyInjectionDiagnosticId = "NORRADOR05002";

    /// <summary>
    /// Код анализируемой диагностики HttpGetDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="HttpGetParser"/>.</remarks>
    public const string HttpGetDiagnosticId = "NORRADOR06001";

    /// <summary>
    /// Код анализируемой диагностики HttpPostDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="HttpPostParser"/>.</remarks>
    public const string HttpPostDiagnosticId = "NORRADOR06002";

    /// <summary>
    /// Код анализируемой диагностики HttpPutDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="HttpPutParser"/>.</remarks>
    public const string HttpPutDiagnosticId = "NORRADOR06003";

    /// <summary>
    /// Код анализируемой диагностики HttpDeleteDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="HttpDeleteParser"/>.</remarks>
    public const string HttpDeleteDiagnosticId = "NORRADOR06004";

    /// <summary>
    /// Код анализируемой диагностики RequestAbortedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="HttpRequestAbortedParser"/>.</remarks>
    public const string RequestAbortedDiagnosticId = "NORRADOR06005";

    /// <summary>
    /// Код анализируемой диагностики ControllerServicesDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ConstructorControllerServicesParser"/>.</remarks>
    public const string ControllerServicesDiagnosticId = "NORRADOR06006";

    /// <summary>
    /// Код анализируемой диагностики AuthorizeAnnotationsExistDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ControllerAuthorizeAnnotationsExistParser"/>.</remarks>
    public const string AuthorizeAnnotationsExistDiagnosticId = "NORRADOR06007";

    /// <summary>
    /// Код анализируемой диагностики ControllerAuthorizeAnnotationsDeniedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ControllerAuthorizeAnnotationsDeniedParser"/>.</remarks>
    public const string ControllerAuthorizeAnnotationsDeniedDiagnosticId = "NORRADOR06008";

    /// <summary>
    /// Код анализируемой диагностики DomainModelConstructorExistsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DomainModelConstructorExistParser"/>.</remarks>
    public const string DomainModelConstructorExistsDiagnosticId = "NORRADOR07001";

    /// <summary>
    /// Код анализируемой диагностики DomainModelConstructorModifierDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ModelConstructorModifierParser"/>.</remarks>
    public const string DomainModelConstructorModifierDiagnosticId = "NORRADOR07002";

    /// <summary>
    /// Код анализируемой диагностики DomainModelCreateMethodExistsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DomainModelCreateMethodExistParser"/>.</remarks>
    public const string DomainModelCreateMethodExistsDiagnosticId = "NORRADOR07003";

    /// <summary>
    /// Код анализируемой диагностики DomainModelsPropertyInitializerDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DomainModelPropertyInitializerParser"/>.</remarks>
    public const string DomainModelsPropertyInitializerDiagnosticId = "NORRADOR07004";

    /// <summary>
    /// Код анализируемой диагностики DomainModelRestoreMethodExistsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DomainModelRestoreMethodExistParser"/>.</remarks>
    public const string DomainModelRestoreMethodExistsDiagnosticId = "NORRADOR07005";

    /// <summary>
    /// Код анализируемой диагностики DomainModelsPropertiesDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DomainModelsPropertiesParser"/>.</remarks>
    public const string DomainModelsPropertiesDiagnosticId = "NORRADOR07006";

    /// <summary>
    /// Код анализируемой диагностики DateTimeUtcNowDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DateTimeUtcNowParser"/>.</remarks>
    public const string DateTimeUtcNowDiagnosticId = "NORRADOR08001";

    /// <summary>
    /// Код анализируемой диагностики UtcTimeServiceUsingDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="UtcTimeServiceParser"/>.</remarks>
    public const string UtcTimeServiceUsingDiagnosticId = "NORRADOR08002";

    /// <summary>
    /// Код анализируемой диагностики NorradorTimeServiceNowUsingDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="NorradorTimeServiceCallerParser"/>.</remarks>
    public const string NorradorTimeServiceNowUsingDiagnosticId = "NORRADOR08003";

    /// <summary>
    /// Код анализируемой диагностики ElasticSearchDescriptorDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ElasticsearchDescriptorParser"/>;
    /// <see cref="IndexMethodDiagnostics"/>.</remarks>
    public const string ElasticSearchDescriptorDiagnosticId = "NORRADOR09001";

    /// <summary>
    /// Код анализируемой диагностики SearchAllWithScrollAsyncDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ElasticsearchSearchAllWithScroll"/>.</remarks>
    public const string SearchAllWithScrollAsyncDiagnosticId = "NORRADOR09002";

    /// <summary>
    /// Код анализируемой диагностики LoggerInterfaceDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="LoggerInterfaceParser"/>.</remarks>
    public const string LoggerInterfaceDiagnosticId = "NORRADOR10001";

    /// <summary>
    /// Код анализируемой диагностики LoggerUsageDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="LoggerCallParser"/>.</remarks>
    public const string LoggerUsageDiagnosticId = "NORRADOR10002";

    /// <summary>
    /// Код анализируемой диагностики ConsoleOutputDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CommonConsoleOutputParser"/>.</remarks>
    public const string ConsoleOutputDiagnosticId = "NORRADOR10003";

    /// <summary>
    /// Код анализируемой диагностики TestConsoleOutputDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="TestConsoleOutputParser"/>.</remarks>
    public const string TestConsoleOutputDiagnosticId = "NORRADOR10004";

    /// <summary>
    /// Код анализируемой диагностики ReturnDisposableTaskDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ReturnDisposableTaskParser"/>.</remarks>
    public const string ReturnDisposableTaskDiagnosticId = "NORRADOR11001";

    /// <summary>
    /// Код анализируемой диагностики DisplayNameDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DisplayNameParser"/>.</remarks>
    public const string DisplayNameDiagnosticId = "NORRADOR12001";

    /// <summary>
    /// Код анализируемой диагностики EmptyXunitSkipArgumentDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XunitSkipArgumentParser"/>.</remarks>
    public const string EmptyXunitSkipArgumentDiagnosticId = "NORRADOR12002";

    /// <summary>
    /// Код анализируемой диагностики DisplayNameValueDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DisplayNameValueParser"/>.</remarks>
    public const string DisplayNameValueDiagnosticId = "NORRADOR12003";

    /// <summary>
    /// Код анализируемой диагностики DisplayNameNonCyrillicValueDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="DisplayNameNonCyrillicValueParser"/>.</remarks>
    public const string DisplayNameNonCyrillicValueDiagnosticId = "NORRADOR12004";

    /// <summary>
    /// Код анализируемой диагностики EmptyValidatorDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EmptyFluentValidationParser"/>.</remarks>
    public const string EmptyValidatorDiagnosticId = "NORRADOR12005";

    /// <summary>
    /// Код анализируемой диагностики ValidatorEmptyTestDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EmptyFluentValidationTestParser"/>.</remarks>
    public const string ValidatorEmptyTestDiagnosticId = "NORRADOR12006";

    /// <summary>
    /// Код анализируемой диагностики TestCaseCollectorDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="FromXunitTheoryParser"/>;
    /// <see cref="GenerateTestCaseCollectorAttributeParser"/>;
    /// <see cref="PropertySourceAttributeParser"/>.</remarks>
    public const string TestCaseCollectorDiagnosticId = "NORRADOR12007";

    /// <summary>
    /// Код анализируемой диагностики OverrideBodyParser.
    /// </summary>
    public const string XmlDocDiagnosticId = "NORRADOR13001";

    /// <summary>
    /// Код анализируемой диагностики XmlDocEmptySummaryDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocEmptySummaryParser"/>.</remarks>
    public const string XmlDocEmptySummaryDiagnosticId = "NORRADOR13002";

    /// <summary>
    /// Код анализируемой диагностики XmlDocEmptyParamsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocEmptyParamsParser"/>.</remarks>
    public const string XmlDocEmptyParamsDiagnosticId = "NORRADOR13003";

    /// <summary>
    /// Код анализируемой диагностики XmlDocEmptyReturnsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocEmptyReturnsParser"/>.</remarks>
    public const string XmlDocEmptyReturnsDiagnosticId = "NORRADOR13004";

    /// <summary>
    /// Код анализируемой диагностики XmlDocReturnsExpectedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocReturnsExpectedParser"/>.</remarks>
    public const string XmlDocReturnsExpectedDiagnosticId = "NORRADOR13005";

    /// <summary>
    /// Код анализируемой диагностики XmlDocUnexpectedReturnsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocUnexpectedReturnsParser"/>.</remarks>
    public const string XmlDocUnexpectedReturnsDiagnosticId = "NORRADOR13006";

    /// <summary>
    /// Код анализируемой диагностики XmlDocInheritDocCrefNotFoundDiagnosticId.
    /// </summary>
    /// Отлавливает <see cref="XmlDocInheritDocCrefNotFoundParser"/>.
    public const string XmlDocInheritDocCrefNotFoundDiagnosticId = "NORRADOR13007";

    /// <summary>
    /// Код анализируемой диагностики XmlDocNonsensicalInheritDocDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocNonsensicalInheritDocParser"/>.</remarks>
    public const string XmlDocNonsensicalInheritDocDiagnosticId = "NORRADOR13008";

    /// <summary>
    /// Код анализируемой диагностики XmlDocParamExpectedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocParamExpectedParser"/>.</remarks>
    public const string XmlDocParamExpectedDiagnosticId = "NORRADOR13009";

    /// <summary>
    /// Код анализируемой диагностики XmlDocUnexpectedParamDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocUnexpectedParamParser"/>.</remarks>
    public const string XmlDocUnexpectedParamDiagnosticId = "NORRADOR13010";

    /// <summary>
    /// Код анализируемой диагностики "XmlDocDeniedInheritDocDiagnosticId".
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocDeniedInheritDocParser"/>.</remarks>
    public const string XmlDocDeniedInheritDocDiagnosticId = "NORRADOR13011";

    /// <summary>
    /// Код анализируемой диагностики "XmlDocFillParamsDiagnosticId".
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocParamsFillParser"/>.</remarks>
    public const string XmlDocFillParamsDiagnosticId = "NORRADOR13012";

    /// <summary>
    /// Код анализируемой диагностики XmlDocFillSummaryDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocSummaryFillParser"/>.</remarks>
    public const string XmlDocFillSummaryDiagnosticId = "NORRADOR13013";

    /// <summary>
    /// Код анализируемой диагностики XmlDocFillReturnsDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocReturnsFillParser"/>.</remarks>
    public const string XmlDocFillReturnsDiagnosticId = "NORRADOR13014";

    /// <summary>
    /// Код анализируемой диагностики XmlDocUnexpectedSummaryDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="XmlDocUnexpectedSummaryParser"/>.</remarks>
    public const string XmlDocUnexpectedSummaryDiagnosticId = "NORRADOR13015";

    /// <summary>
    /// Код анализируемой диагностики.
    /// </summary>
    /// <remarks>Отлавливает <see cref="TestMethodNamingConventionParser"/>;
    /// <see cref="DisposeMethodNamingConventionParser"/>;
    /// <see cref="ValidationTestMethodNamingConventionParser"/>;
    /// <see cref="ValidationClassNamingConventionParser"/>;
    /// <see cref="LogCallNamingConventionParser"/>;
    /// <see cref="DbContextConfigurationClassNamingConventionParser"/>;
    /// <see cref="ValidationClassNamingConventionParser"/>;
    /// <see cref="VariableNamingConventionParser"/>;
    /// <see cref="HelperMethodNamingConventionParser"/>;
    /// <see cref="LocalVariableNamingConventionParser"/>;
    /// <see cref="PropertyNamingConventionParser"/> ;
    /// <see cref="ParameterNamingConventionParser"/>;
    /// <see cref="RequestModelsNamingConventionParser"/>;
    /// <see cref="RecordPropertyNamingConventionParser"/> ;
    /// <see cref="RecordPropertyNamingConventionParser"/>.</remarks>
    public const string CodeConventionsDiagnosticId = "NORRADOR14001";

    /// <summary>
    /// Код анализируемой диагностики.
    /// </summary>
    /// <remarks>Отлавливает <see cref="UnitTestCodeCoverageParser"/>.</remarks>
    public const string CodeCoverageDiagnosticId = "NORRADOR14002";

    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="AuditSecureCreateParser"/>.</remarks>
    public const string CreateAuditSecureDiagnosticId = "NORRADOR15001";

    /// <summary>
    /// Код анализируемой диагностики CreateDateDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CreateDateParser"/>.</remarks>
    public const string CreateDateDiagnosticId = "NORRADOR15002";

    /// <summary>
    /// Код анализируемой диагностики .
    /// </summary>
    /// <remarks>Отлавливает <see cref="AuditSecureUpdateParser"/>.</remarks>
    public const string UpdateAuditSecureDiagnosticId = "NORRADOR15003";

    /// <summary>
    /// Код анализируемой диагностики UpdateDateDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="UpdateDateParser"/>.</remarks>
    public const string UpdateDateDiagnosticId = "NORRADOR15004";

    /// <summary>
    /// Код анализируемой диагностики MemoryCacheDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="MemoryCacheUsageParser"/>.</remarks>
    public const string MemoryCacheDiagnosticId = "NORRADOR15005";

    /// <summary>
    /// Код анализируемой диагностики EnumerableCheckDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CheckMethodInvocationParser"/>.</remarks>
    public const string EnumerableCheckDiagnosticId = "NORRADOR16001";

    /// <summary>
    /// Код анализируемой диагностики EnumerableCheckInversionDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="CheckMethodInvocationWithInversionParser"/>.</remarks>
    public const string EnumerableCheckInversionDiagnosticId = "NORRADOR16002";

    /// <summary>
    /// Код анализируемой диагностики EnumerableConditionalLengthCheckDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EnumerableConditionalLengthCheckParser"/>.</remarks>
    public const string EnumerableConditionalLengthCheckDiagnosticId = "NORRADOR16003";

    /// <summary>
    /// Код анализируемой диагностики EnumerableLengthGreaterThanZeroPatternMatchingDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EnumerableLengthGreaterThanZeroPatternMatchingParser"/>.
    /// </remarks>
    public const string EnumerableLengthGreaterThanZeroPatternMatchingDiagnosticId = "NORRADOR16004";

    /// <summary>
    /// Код анализируемой диагностики IsNullOrWhiteSpaceExtensionDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="IsNullOrWhiteSpaceStringMethodInvocationParser"/>.
    /// </remarks>
    public const string IsNullOrWhiteSpaceExtensionDiagnosticId = "NORRADOR16005";

    /// <summary>
    /// Код анализируемой диагностики WhenAllAsyncExtensionMethodInvocationExpectedDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="WhenAllAsyncExtensionMethodInvocationExpectedParser"/>.
    /// </remarks>
    public const string WhenAllAsyncExtensionMethodInvocationExpectedDiagnosticId = "NORRADOR16006";

    /// <summary>
    /// Код анализируемой диагностики IsNullOrWhiteSpaceInversionDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="IsNullOrWhiteSpaceStringMethodInvocationWithInversionParser"/>.
    /// </remarks>
    public const string IsNullOrWhiteSpaceInversionDiagnosticId = "NORRADOR16007";

    /// <summary>
    /// Код анализируемой диагностики EnumerableLengthNotGreaterThanZeroPatternMatchingDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EnumerableLengthNotGreaterThanZeroPatternMatchingParser"/>.
    /// </remarks>
    public const string EnumerableLengthNotGreaterThanZeroPatternMatchingDiagnosticId =
        "NORRADOR16008";

    /// <summary>
    /// Код анализируемой диагностики StringJoinExtensionDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="StringJoinParser"/>.</remarks>
    public const string StringJoinExtensionDiagnosticId = "NORRADOR16009";

    /// <summary>
    /// Код анализируемой диагностики EnumerableLengthCheckDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="EnumerableLengthCheckParser"/>.</remarks>
    public const string EnumerableLengthCheckDiagnosticId = "NORRADOR17001";

    /// <summary>
    /// Код анализируемой диагностики LinqExpressionPredicateDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="LinqExpressionWithDateTimeToStringParser"/>.</remarks>
    public const string LinqExpressionPredicateDiagnosticId = "NORRADOR17002";

    /// <summary>
    /// Код анализируемой диагностики PerformanceLoopDiagnosticId.
    /// </summary>
    /// <remarks>Отлавливает <see cref="ForEachStatementParser"/>.</remarks>
    public const string PerformanceLoopDiagnosticId = "NORRADOR18001";
}
