/*
 * Covers analyzers for FluentValidation validators, validator tests, xUnit Fact arguments and a
 * test-case collector attribute. Code places the given types in namespace App after a User model,
 * then appends the FluentValidation declarations and, when testProject is set, a FactAttribute
 * declaration. Tests also wraps methods in a class and adds using Xunit. Each test checks reported
 * lines or severities, then applies the code fix for one diagnostic id and searches the output.
 */
using Norrador.Core.Analyzers.Modules.TestCaseCollector.Analyzers;
using Norrador.Core.Analyzers.Modules.TestCaseCollector.CodeFixes;
using Norrador.Core.Analyzers.Modules.Validators.Analyzers;
using Norrador.Core.Analyzers.Modules.Validators.CodeFixes;
using Norrador.Core.Analyzers.Modules.Xunit.Analyzers;
using Norrador.Core.Analyzers.Modules.Xunit.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class TestingTests
{
    /// <summary>
    /// Declares just RuleFor, TestValidate and a custom base with an abstract DefineValidation,
    /// enough for the sources to compile; Expression and Func resolve through the using lines Code
    /// emits first.
    /// </summary>
    private const string ValidationStubs = """

        namespace FluentValidation
        {
            public class RuleBuilder<T, P> { }
            public abstract class AbstractValidator<T> { public RuleBuilder<T, P> RuleFor<P>(Expression<Func<T, P>> e) => null; }
        }

        namespace FluentValidation.TestHelper
        {
            public class TestValidationResult<T> { }
            public static class ValidatorTestExtensions { public static TestValidationResult<T> TestValidate<T>(this FluentValidation.AbstractValidator<T> v, T m) => null; }
        }

        namespace Norrador.Core.Validation
        {
            public abstract class CustomAbstractValidator<T> : FluentValidation.AbstractValidator<T> { protected abstract void DefineValidation(); }
        }
        """;

    /// <summary>
    /// FactAttribute carries the two named arguments the xUnit cases set, DisplayName and Skip;
    /// Attribute resolves through Code's using System.
    /// </summary>
    private const string XunitStub = """

        namespace Xunit { public class FactAttribute : Attribute { public string DisplayName { get; set; } public string Skip { get; set; } } }
        """;

    /// <summary>
    /// The literal leaves namespace App open after User; the appended "\n}\n" closes it before the
    /// declarations in their own namespaces follow.
    /// </summary>
    private static string Code(string types, bool testProject = false) => """
        using System;
        using System.Linq.Expressions;
        using System.Threading.Tasks;
        using FluentValidation.TestHelper;
        using Norrador.Core.Validation;

        namespace App
        {
            public class User { public Guid Id { get; set; } public string Name { get; set; } }

        """ + types + "\n}\n" + ValidationStubs + (testProject ? XunitStub : "");

    [Fact]
    public async Task EmptyDefineValidation_GetsRulesForEveryMember()
    {
        // UserValidator's DefineValidation only throws and should be flagged; FilledValidator
        // already declares a rule and should not.
        var source = Code("""
                public class UserValidator : CustomAbstractValidator<User>
                {
                    protected override void DefineValidation() => throw new NotImplementedException();
                }

                public class FilledValidator : CustomAbstractValidator<User>
                {
                    protected override void DefineValidation() { RuleFor(x => x.Name); }
                }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EmptyValidatorAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EmptyValidatorAnalyzer, AddValidatorRulesInDefineValidationMethodCodeFix>(source, "NORRADOR12005");

        Assert.Equal(new[] { "public class UserValidator : CustomAbstractValidator<User>" }, flagged);
        // The throwing expression body has to become a block body that can hold the rules.
        Assert.Contains("protected override void DefineValidation()\n", fixedSource);
        Assert.DoesNotContain("=> throw", fixedSource);
        // Rules follow each member's type: the Guid Id must differ from Guid.Empty and the string
        // Name must not be empty.
        Assert.Contains("RuleFor(x => x.Id).NotEqual(Guid.Empty);", fixedSource);
        Assert.Contains("RuleFor(x => x.Name).NotEmpty();", fixedSource);
        Assert.Contains("using FluentValidation;", fixedSource);
    }

    [Fact]
    public async Task UntestedValidatorField_GetsTwoGeneratedTests()
    {
        // UserValidatorTests holds a validator but never calls TestValidate, while CheckedTests
        // does, so one diagnostic is expected.
        var source = Code("""
                public class UserValidator : CustomAbstractValidator<User> { protected override void DefineValidation() { } }

                public class UserValidatorTests
                {
                    private readonly UserValidator _validator = new UserValidator();
                }

                public class CheckedTests
                {
                    private readonly UserValidator _validator = new UserValidator();
                    public void T() { _validator.TestValidate(new User()); }
                }
            """, testProject: true);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<ValidatorEmptyTestAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<ValidatorEmptyTestAnalyzer, AddValidatorTestsCodeFix>(source, "NORRADOR12006");

        // Assert.Single fails on zero or several diagnostics, so this pins both the count and the
        // Info severity.
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, Assert.Single(diagnostics).Severity);
        // Replace turns CRLF into LF so the comparison holds whatever line endings this test file
        // is saved with.
        Assert.Contains("""
                    [Fact(DisplayName = "")]
                    public void check_default_init()
                    {
                        // Arrange
                        var model = new User();

                        // Act
                        var result = _validator.TestValidate(model);

                        // Assert
                        result.ShouldHaveValidationErrorFor(x => x.Id);
            """.Replace("\r\n", "\n"), fixedSource);
        // The second generated test sets members to default values, a string member getting
        // string.Empty.
        Assert.Contains("public void check_init_when_default_values_set()", fixedSource);
        Assert.Contains("Name = string.Empty,", fixedSource);
    }

    /// <summary>
    /// testProject is true so FactAttribute is declared; using Xunit goes before the using lines
    /// Code starts with.
    /// </summary>
    private static string Tests(string methods) =>
        "using Xunit;\n" + Code("public class Tests\n    {\n" + methods + "\n    }", testProject: true);

    [Fact]
    public async Task FactWithoutDisplayName_GetsAnEmptyOne()
    {
        // Only A has no DisplayName; the rewrite adds an empty one, which the DisplayName analyzer
        // tested below reports in turn.
        var source = Tests("""
                    [Fact] public void A() { }
                    [Fact(DisplayName = "Проверка")] public void B() { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<FactAndTheoryAttributesAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<FactAndTheoryAttributesAnalyzer, AddDisplayNameAttributeArgumentCodeFix>(source, "NORRADOR12001");

        Assert.Equal(new[] { "[Fact] public void A() { }" }, flagged);
        Assert.Contains("[Fact(DisplayName = \"\")] public void A() { }", fixedSource);
    }

    [Fact]
    public async Task SkipWithoutReason_IsAnError()
    {
        // An empty Skip reason should be the single error; a Skip with text raises nothing.
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<SkipArgumentAnalyzer>(Tests("""
                    [Fact(DisplayName = "Тест", Skip = "")] public void A() { }
                    [Fact(DisplayName = "Тест", Skip = "причина")] public void B() { }
            """));

        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Error, Assert.Single(diagnostics).Severity);
    }

    [Fact]
    public async Task EmptyDisplayName_IsFilledFromTheMethodName()
    {
        // The first and third methods have empty DisplayName values and are the two expected
        // reports. GetUser_ReturnsNull_Async becomes "Get user returns null": the name splits at
        // underscores and case changes, only the first word keeps its capital, and the Async
        // suffix is dropped.
        var source = Tests("""
                    [Fact(DisplayName = "")] public void GetUser_ReturnsNull_Async() { }
                    [Fact(DisplayName = "Тест")] public void B() { }
                    [Fact(Skip = "причина", DisplayName = "")] public void Skipped() { }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<DisplayNameAttributeAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DisplayNameAttributeAnalyzer, AddXunitAttributeArgumentDescriptionCodeFix>(source, "NORRADOR12003");

        Assert.Equal(2, flagged.Length);
        Assert.Contains("[Fact(DisplayName = \"Get user returns null\")]", fixedSource);
        // The existing Skip argument keeps its place before the filled DisplayName.
        Assert.Contains("[Fact(Skip = \"причина\", DisplayName = \"Skipped\")]", fixedSource);
    }

    [Fact]
    public async Task DisplayNameWithoutCyrillic_IsReported()
    {
        // Only the DisplayName with no Cyrillic letters should be reported.
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<DisplayNameAttributeParameterNonCyrillicValueAnalyzer>(Tests("""
                    [Fact(DisplayName = "English only")] public void A() { }
                    [Fact(DisplayName = "Тест")] public void B() { }
            """));

        Assert.Single(diagnostics);
    }

    [Fact]
    public async Task ClassWithAsyncMethods_GetsTheCollectorAttribute()
    {
        // The appended declarations give the collector attribute a constructor taking a bool and a
        // ServiceLifetime, and declare that enum. Worker has an async method and is flagged; Plain
        // has none and Base is abstract, so neither is.
        var source = Code("""
                public class Worker { public async Task RunAsync() { await Task.Delay(1); } }
                public class Plain { public void Run() { } }
                public abstract class Base { public async Task RunAsync() { await Task.Delay(1); } }
            """) + """

            namespace Norrador.Core.TestCaseCollector
            {
                public class GenerateTestCaseCollectorAttribute : Attribute { public GenerateTestCaseCollectorAttribute(bool b, Microsoft.Extensions.DependencyInjection.ServiceLifetime l) { } }
            }

            namespace Microsoft.Extensions.DependencyInjection { public enum ServiceLifetime { Singleton, Scoped, Transient } }
            """;

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<TestCaseCollectorAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<TestCaseCollectorAnalyzer, AddTestCaseCollectorAttributeCodeFix>(source, "NORRADOR12007");

        Assert.Equal(new[] { "public class Worker { public async Task RunAsync() { await Task.Delay(1); } }" }, flagged);
        // The attribute goes on its own line at class indentation with true and Transient, and
        // both namespaces are imported.
        Assert.Contains("[GenerateTestCaseCollector(true, ServiceLifetime.Transient)]\n    public class Worker", fixedSource);
        Assert.Contains("using Norrador.Core.TestCaseCollector;", fixedSource);
        Assert.Contains("using Microsoft.Extensions.DependencyInjection;", fixedSource);
    }
}
