/*
 * Runs three analyzer and code-fix pairs on small inline programs through AnalyzerRunner. The
 * three cases are null and enum equality turned into patterns, a task returned while its using
 * local is disposed, and Task.WhenAll over a collection. Each test checks the reported lines with
 * FlaggedLinesAsync, then applies the code fix for one diagnostic id and searches the rewritten
 * text.
 */
using Norrador.Core.Analyzers.Modules.EqualsExpressions.Analyzers;
using Norrador.Core.Analyzers.Modules.EqualsExpressions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Tasks.Analyzers;
using Norrador.Core.Analyzers.Modules.Tasks.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class EqualsAndTasksTests
{
    [Fact]
    public async Task NullAndEnumComparisons_BecomePatterns()
    {
        // A, B and D compare against null or an enum member and should be reported, while H
        // compares two ints and should not, which gives the expected count of 3.
        var source = """
            using System;

            public class C
            {
                bool A(object o) => o == null;
                bool B(object o) => o != null;
                bool D(DayOfWeek d) => d == DayOfWeek.Monday;
                bool H(int a, int b) => a == b;
            }
            """;

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<NullEqualityExpressionsAnalyzer>(source);
        var fixedNull = await AnalyzerRunner.FixAsync<NullEqualityExpressionsAnalyzer, NullEqualityExpressionsCodeFix>(source, "NORRADOR03004");
        // The later calls first rewrite the earlier comparisons by text replacement, so A (and
        // then B) is already a pattern and the comparison checked next is the first one still
        // reported.
        var fixedNotNull = await AnalyzerRunner.FixAsync<NullEqualityExpressionsAnalyzer, NullEqualityExpressionsCodeFix>(source.Replace("o == null", "o is null"), "NORRADOR03004");
        var fixedEnum = await AnalyzerRunner.FixAsync<NullEqualityExpressionsAnalyzer, NullEqualityExpressionsCodeFix>(source.Replace("o == null", "o is null").Replace("o != null", "o is not null"), "NORRADOR03004");

        Assert.Equal(3, flagged.Length);
        Assert.Contains("bool A(object o) => o is null;", fixedNull);
        Assert.Contains("bool B(object o) => o is not null;", fixedNotNull);
        Assert.Contains("bool D(DayOfWeek d) => d is DayOfWeek.Monday;", fixedEnum);
    }

    [Fact]
    public async Task TaskUsingADisposedLocal_IsAwaitedInAnAsyncMethod()
    {
        // D1 returns the read task after the using declaration has disposed the stream; D2 awaits
        // inside an async method, so only D1 should be flagged.
        var source = """
            using System.IO;
            using System.Threading.Tasks;

            public class C
            {
                Task<int> D1() { using var s = new MemoryStream(); return s.ReadAsync(new byte[1], 0, 1); }
                async Task<int> D2() { using var s = new MemoryStream(); return await s.ReadAsync(new byte[1], 0, 1); }
            }
            """;

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<ReturnDisposableTaskAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<ReturnDisposableTaskAnalyzer, ReturnDisposableTaskCodeFix>(source, "NORRADOR11001");

        Assert.Single(flagged);
        // The four leading spaces are the member indentation left once the raw literal strips the
        // 12 spaces before its closing quotes.
        Assert.Contains("    async Task<int> D1() { using var s = new MemoryStream(); return await s.ReadAsync(new byte[1], 0, 1); }", fixedSource);
    }

    [Fact]
    public async Task TaskWhenAllOverACollection_BecomesWhenAllAsync()
    {
        // The second namespace declares the WhenAllAsync extension so the rewritten call binds; A1
        // passes a collection and is flagged, H passes separate tasks and is not.
        var source = """
            using System.Collections.Generic;
            using System.Threading.Tasks;

            namespace App
            {
                public class C
                {
                    Task A1(List<Task> ts) => Task.WhenAll(ts);
                    Task H(Task a, Task b) => Task.WhenAll(a, b);
                }
            }

            namespace Norrador.Core.Extensions.EnumerableExtensions
            {
                public static class EnumerableExtensions
                {
                    public static Task WhenAllAsync(this IEnumerable<Task> tasks) => default;
                }
            }
            """;

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<WhenAllAsyncExtensionMethodInvocationExpectedAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<WhenAllAsyncExtensionMethodInvocationExpectedAnalyzer, ReplaceTaskWhenAllInvocationCodeFix>(source, "NORRADOR16006");

        Assert.Single(flagged);
        Assert.Contains("Task A1(List<Task> ts) => ts.WhenAllAsync();", fixedSource);
        // The rewrite must also import the extension's namespace, since App has no using for it.
        Assert.Contains("using Norrador.Core.Extensions.EnumerableExtensions;", fixedSource);
    }
}
