/*
 * Checks the time and logging analyzers and their code fixes. Clock places members in a Clock
 * class with an empty public constructor. Service places them in class S with a chosen set of
 * usings. Both append declarations of the time services, or of the logging, Serilog and
 * test-output interfaces, after the tested class. Tests compare flagged lines with exact source
 * lines or check a diagnostic's severity. They then apply one fix by id and search the fixed text
 * for the rewritten expression, the injected field, the constructor parameter, and any using that
 * was added or removed.
 */
using Norrador.Core.Analyzers.Modules.DateTime.Analyzers;
using Norrador.Core.Analyzers.Modules.DateTime.CodeFixes;
using Norrador.Core.Analyzers.Modules.Logger.Analyzers;
using Norrador.Core.Analyzers.Modules.Logger.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class DateTimeAndLoggerTests
{
    // Stubs follow the class under test: injection looks for an existing member in the first type.
    private const string TimeStubs = """

        namespace Norrador.Core.Hosting.NorradorTime
        {
            public interface INorradorUtcTimeService { DateTime CurrentDateTime { get; } DateOnly CurrentDate { get; } TimeOnly CurrentTime { get; } }
            public interface INorradorTimeService { DateTime Now { get; } DateTime UtcNow { get; } }
        }
        """;

    /// <summary>
    /// The empty constructor gives the fix an existing constructor to add a parameter to. "\n
    /// }\n}\n" closes the class and the namespace.
    /// </summary>
    private static string Clock(string members) => """
        using System;
        using Norrador.Core.Hosting.NorradorTime;

        namespace App
        {
            public class Clock
            {
                public Clock() { }

        """ + members + "\n    }\n}\n" + TimeStubs;

    [Fact]
    public async Task UtcNow_ComesFromAnInjectedService()
    {
        // A is an instance member and is flagged. S is static and is not: a static member cannot
        // read an injected instance field.
        var source = Clock("""
                    public DateTime A() => DateTime.UtcNow;
                    public static DateTime S() => DateTime.UtcNow;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<UtcNowAccessExpressionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<UtcNowAccessExpressionAnalyzer, UtcNowAccessExpressionCodeFix>(source, "NORRADOR08001");

        // Flagged lines are compared with whole, trimmed source lines, so any change to the
        // snippet text must be mirrored here.
        Assert.Equal(new[] { "public DateTime A() => DateTime.UtcNow;" }, flagged);
        Assert.Contains("public DateTime A() => _utcTimeService.CurrentDateTime;", fixedSource);
        Assert.Contains("private readonly INorradorUtcTimeService _utcTimeService;", fixedSource);
        Assert.Contains("public Clock(INorradorUtcTimeService utcTimeService)", fixedSource);
    }

    [Fact]
    public async Task UtcNowInATypeWithoutConstructor_InjectsFieldAndConstructor()
    {
        // Passes no members and replaces the constructor with an expression-bodied property. Clock
        // then has no constructor, so the fix must create both the field and a constructor taking
        // the service.
        var source = Clock("").Replace("public Clock() { }", "DateTime S => DateTime.UtcNow;");

        var fixedSource = await AnalyzerRunner.FixAsync<UtcNowAccessExpressionAnalyzer, UtcNowAccessExpressionCodeFix>(source, "NORRADOR08001");

        Assert.Contains("DateTime S => _utcTimeService.CurrentDateTime;", fixedSource);
        Assert.Contains("private readonly INorradorUtcTimeService _utcTimeService;", fixedSource);
        Assert.Contains("public Clock(INorradorUtcTimeService utcTimeService)", fixedSource);
    }

    [Fact]
    public async Task DateOnlyFromUtcNow_BecomesCurrentDate()
    {
        // B wraps DateTime.UtcNow and is the target. H converts a parameter and must not be
        // flagged.
        var source = Clock("""
                    public DateOnly B() => DateOnly.FromDateTime(DateTime.UtcNow);
                    public DateOnly H(DateTime someDate) => DateOnly.FromDateTime(someDate);
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<FromUtcDateTimeInvocationAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<FromUtcDateTimeInvocationAnalyzer, FromUtcDateTimeInvocationCodeFix>(source, "NORRADOR08002");

        // This analyzer reports at Hidden severity. The fix replaces the whole
        // DateOnly.FromDateTime call, not just the UtcNow inside it.
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Hidden, Assert.Single(diagnostics).Severity);
        Assert.Contains("public DateOnly B() => _utcTimeService.CurrentDate;", fixedSource);
    }

    [Fact]
    public async Task TimeServiceNow_BecomesUtcCurrentDateTime()
    {
        // Only Now read through INorradorTimeService is a target here. DateTime.Now in H is not
        // flagged by this analyzer.
        var source = Clock("""
                    private readonly INorradorTimeService _time;
                    public DateTime C() => _time.Now;
                    public DateTime H() => DateTime.Now;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<DateTimeNowAccessExpressionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DateTimeNowAccessExpressionAnalyzer, DateTimeNowAccessExpressionCodeFix>(source, "NORRADOR08003");

        Assert.Equal(new[] { "public DateTime C() => _time.Now;" }, flagged);
        Assert.Contains("public DateTime C() => _utcTimeService.CurrentDateTime;", fixedSource);
    }

    /// <summary>
    /// Microsoft.Extensions.Logging and Serilog both declare an ILogger. Which one a snippet's
    /// ILogger binds to depends only on the usings passed to Service.
    /// </summary>
    private const string LoggerStubs = """

        namespace Microsoft.Extensions.Logging
        {
            public enum LogLevel { Trace, Debug, Information, Warning, Error, Critical }
            public interface ILogger { bool IsEnabled(LogLevel level); }
            public interface ILogger<T> : ILogger { }
            public static class LoggerExtensions
            {
                public static void LogInformation(this ILogger l, string m) { }
                public static void LogDebug(this ILogger l, string m) { }
            }
        }

        namespace Serilog
        {
            public interface ILogger { void Information(string m); }
        }

        namespace Xunit.Abstractions
        {
            public interface ITestOutputHelper { void WriteLine(string m); }
        }
        """;

    /// <summary>
    /// A $$ raw string, so {{usings}} is interpolated while single braces stay literal. The default
    /// pulls in Microsoft logging. Passing "" leaves the class without any logging using, and the
    /// fix must then add one.
    /// </summary>
    private static string Service(string members, string usings = "using Microsoft.Extensions.Logging;") => $$"""
        using System;
        {{usings}}

        namespace App
        {
            public class S
            {

        """ + members + "\n    }\n}\n" + LoggerStubs;

    [Fact]
    public async Task SerilogLogger_BecomesMicrosoftLogger()
    {
        // With only using Serilog, the field and parameter bind to the Serilog ILogger and its
        // Information method.
        var source = Service("""
                    private readonly ILogger _log;
                    public S(ILogger log) { _log = log; }
                    public void Go() { _log.Information("x"); }
            """, "using Serilog;");

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<LoggerInterfaceAnalyzer>(source);
        // The harmless variant uses the default usings and a generic ILogger<S>, which must raise
        // nothing.
        var harmless = await AnalyzerRunner.DiagnosticsAsync<LoggerInterfaceAnalyzer>(Service("public S(ILogger<S> log) { }"));
        var fixedSource = await AnalyzerRunner.FixAsync<LoggerInterfaceAnalyzer, ChangeLoggerInterfaceCodeFix>(source, "NORRADOR10001");

        Assert.Single(flagged);
        Assert.Empty(harmless);
        // The fix makes the logger generic over the containing class S and renames Information to
        // LogInformation. It also swaps the Serilog using for the Microsoft one.
        Assert.Contains("private readonly ILogger<S> _log;", fixedSource);
        Assert.Contains("public S(ILogger<S> log)", fixedSource);
        Assert.Contains("_log.LogInformation(\"x\");", fixedSource);
        Assert.Contains("using Microsoft.Extensions.Logging;", fixedSource);
        Assert.DoesNotContain("using Serilog;", fixedSource);
    }

    [Fact]
    public async Task LogCallWithoutLevelCheck_IsWrappedInOne()
    {
        // The first call has no level check and is flagged. The LogDebug call is already inside an
        // IsEnabled check for its own level.
        var source = Service("""
                    private readonly ILogger<S> _logger;
                    public void Go()
                    {
                        _logger.LogInformation("x");
                        if (_logger.IsEnabled(LogLevel.Debug)) { _logger.LogDebug("y"); }
                    }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<LoggerUsageAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<LoggerUsageAnalyzer, AddLogLevelCheckConditionCodeFix>(source, "NORRADOR10002");

        Assert.Equal(new[] { "_logger.LogInformation(\"x\");" }, flagged);
        // The expected wrapper uses the level that matches the method name (Information), with
        // exact \n line breaks and twelve- and sixteen-space indentation.
        Assert.Contains("if (_logger.IsEnabled(LogLevel.Information))\n            {\n                _logger.LogInformation(\"x\");\n            }", fixedSource);
    }

    [Fact]
    public async Task EarlierThrowingGuard_CountsAsALevelCheck()
    {
        // An earlier negated IsEnabled check that throws counts as a guard for the LogDebug call
        // after it. A call in the else branch of a positive check still runs when the level is
        // off, so it is flagged. The whole if-else is a single line, which is why the flagged text
        // is the entire statement.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<LoggerUsageAnalyzer>(Service("""
                    private readonly ILogger<S> _logger;
                    public void Go()
                    {
                        if (!_logger.IsEnabled(LogLevel.Debug)) { throw new InvalidOperationException(); }
                        _logger.LogDebug("y");
                        if (_logger.IsEnabled(LogLevel.Debug)) { } else { _logger.LogDebug("z"); }
                    }
            """));

        Assert.Equal(new[] { "if (_logger.IsEnabled(LogLevel.Debug)) { } else { _logger.LogDebug(\"z\"); }" }, flagged);
    }

    [Fact]
    public async Task ConsoleOutput_GoesToAnInjectedLogger()
    {
        // usings is empty, so neither ILogger nor a logging using exists before the fix. Only the
        // literal "hello" call is a target; writing the parameter s is not flagged.
        var source = Service("""
                    public void Go(string s)
                    {
                        Console.WriteLine("hello");
                        Console.WriteLine(s);
                    }
            """, "");

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<ConsoleOutputAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<ConsoleOutputAnalyzer, ReplaceConsoleOutputByLoggerCodeFix>(source, "NORRADOR10003");

        Assert.Equal(new[] { "Console.WriteLine(\"hello\");" }, flagged);
        // Console output is rewritten to LogDebug through an injected ILogger<S> field named
        // _logger.
        Assert.Contains("_logger.LogDebug(\"hello\");", fixedSource);
        Assert.Contains("private readonly ILogger<S> _logger;", fixedSource);
        Assert.Contains("using Microsoft.Extensions.Logging;", fixedSource);
    }

    [Fact]
    public async Task ConsoleOutputInTests_GoesToAnInjectedOutputHelper()
    {
        // The appended declaration puts FactAttribute in an Xunit namespace within the
        // compilation. Go itself carries no attribute.
        var source = Service("""
                    public void Go(string s)
                    {
                        Console.WriteLine("debug");
                        Console.WriteLine(s);
                    }
            """, "") + "\nnamespace Xunit { public class FactAttribute : Attribute { } }\n";

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<TestConsoleOutputAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<TestConsoleOutputAnalyzer, ReplaceConsoleOutputByHelperCodeFix>(source, "NORRADOR10004");

        Assert.Equal(new[] { "Console.WriteLine(\"debug\");" }, flagged);
        // Here the fix writes through an injected ITestOutputHelper named _output and adds the
        // Xunit.Abstractions using.
        Assert.Contains("_output.WriteLine(\"debug\");", fixedSource);
        Assert.Contains("private readonly ITestOutputHelper _output;", fixedSource);
        Assert.Contains("using Xunit.Abstractions;", fixedSource);
    }
}
