/*
 * Checks analyzers that replace hand-written null, empty, length and whitespace checks with
 * Norrador extension calls. It also covers null returned from collection-returning methods and
 * string.Join over a collection. Code places members in class C in the global namespace beside a
 * small class F. It then appends declarations of IsNullOrEmpty, IsNotNullOrEmpty,
 * IsNullOrWhiteSpace and IsNotNullOrWhiteSpace, so that both original and rewritten calls bind.
 * Most tests put a flagged method next to an H method that must not be flagged, and assert the
 * flagged lines or severity and then the text of the fix.
 */
using Norrador.Core.Analyzers.Modules.Enumerables.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.CodeFixes;
using Norrador.Core.Analyzers.Modules.StringExtensions.Analyzers;
using Norrador.Core.Analyzers.Modules.StringExtensions.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class EnumerablesTests
{
    /// <summary>
    /// The methods return default because only their signatures are needed for the source to
    /// compile.
    /// </summary>
    private const string Extensions = """

        namespace Norrador.Core.Extensions.EnumerableExtensions
        {
            public static class EnumerableExtensions
            {
                public static bool IsNullOrEmpty<T>(this IEnumerable<T> e) => default;
                public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> e) => default;
            }
        }

        namespace Norrador.Core.Extensions.StringExtensions
        {
            public static class StringExtensions
            {
                public static bool IsNullOrWhiteSpace(this string s) => default;
                public static bool IsNotNullOrWhiteSpace(this string s) => default;
            }
        }
        """;

    /// <summary>
    /// There is no namespace, so the appended "\n}\n" closes class C, and the extension namespaces
    /// follow at top level.
    /// </summary>
    private static string Code(string members) => """
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using Norrador.Core.Extensions.EnumerableExtensions;
        using Norrador.Core.Extensions.StringExtensions;

        public class F { public string Name { get; set; } }

        public class C
        {

        """ + members + "\n}\n" + Extensions;

    [Fact]
    public async Task NullOrEmptyChecks_BecomeExtensionCalls()
    {
        // A uses the == null || !Any() form and B uses the != null && Count > 0 form, and both are
        // flagged. H tests two different variables, so it is not a single-collection check.
        var source = Code("""
            bool A(List<int> l) => l == null || !l.Any();
            bool B(List<int> l) => l != null && l.Count > 0;
            bool H(List<int> l, List<int> m) => l != null && m.Count > 0;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableEmptyCheckAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableEmptyCheckAnalyzer, ReplaceEnumerableEmptyCheckCodeFix>(source, "NORRADOR16001");

        Assert.Equal(new[] { "bool A(List<int> l) => l == null || !l.Any();", "bool B(List<int> l) => l != null && l.Count > 0;" }, flagged);
        Assert.Contains("bool A(List<int> l) => l.IsNullOrEmpty();", fixedSource);
    }

    [Fact]
    public async Task NegatedIsNullOrEmpty_BecomesIsNotNullOrEmpty()
    {
        // Only the negated extension call is a target. The plain call in H stays.
        var source = Code("""
            bool A(List<int> l) => !l.IsNullOrEmpty();
            bool H(List<int> l) => l.IsNullOrEmpty();
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableEmptyCheckInversionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableEmptyCheckInversionAnalyzer, ReplaceEnumerableEmptyCheckInversionCodeFix>(source, "NORRADOR16002");

        Assert.Single(flagged);
        Assert.Contains("bool A(List<int> l) => l.IsNotNullOrEmpty();", fixedSource);
    }

    [Fact]
    public async Task ConditionalCountGreaterThanZero_BecomesIsNotNullOrEmpty()
    {
        // Only a comparison with zero means "not empty". l?.Count > 1 in H is not rewritten.
        var source = Code("""
            bool A(List<int> l) => l?.Count > 0;
            bool H(List<int> l) => l?.Count > 1;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableConditionalLengthCheckAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableConditionalLengthCheckAnalyzer, ReplaceEnumerableConditionalLengthCheckCodeFix>(source, "NORRADOR16003");

        Assert.Single(flagged);
        Assert.Contains("bool A(List<int> l) => l.IsNotNullOrEmpty();", fixedSource);
    }

    [Fact]
    public async Task CountPattern_BecomesIsNotNullOrEmpty()
    {
        // The property pattern counts only when it is Count: > 0. The > 2 pattern in H is left
        // alone.
        var source = Code("""
            bool A(List<int> l) => l is { Count: > 0 };
            bool H(List<int> l) => l is { Count: > 2 };
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableLengthGreaterThanZeroPatternMatchingAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableLengthGreaterThanZeroPatternMatchingAnalyzer, ReplaceEnumerableLengthGreaterThanZeroPatternMatchingCodeFix>(source, "NORRADOR16004");

        Assert.Single(flagged);
        Assert.Contains("bool A(List<int> l) => l.IsNotNullOrEmpty();", fixedSource);
    }

    [Fact]
    public async Task NegatedLengthPattern_BecomesEmptyListPattern()
    {
        // The negated Length pattern becomes the empty list pattern a is []. The > 3 variant is
        // not flagged.
        var source = Code("""
            bool A(int[] a) => a is not { Length: > 0 };
            bool H(int[] a) => a is not { Length: > 3 };
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableLengthNotGreaterThanZeroPatternMatchingAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableLengthNotGreaterThanZeroPatternMatchingAnalyzer, ReplaceEnumerableLengthNotGreaterThanZeroPatternMatchingCodeFix>(source, "NORRADOR16008");

        Assert.Single(flagged);
        Assert.Contains("bool A(int[] a) => a is [];", fixedSource);
    }

    [Fact]
    public async Task ReturnedNullCollections_BecomeEmptyOnes()
    {
        // R1 (IEnumerable) and R2 (array) are targets. R3 returns List<int> and is not flagged.
        // R4's null comes from a local function returning string, and must not count as a return
        // from R4.
        var source = Code("""
            IEnumerable<int> R1() { return null; }
            string[] R2() { return null; }
            List<int> R3() { return null; }
            IEnumerable<int> R4() { string Name() { return null; } return new int[0]; }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<EnumerableReturnNullAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableReturnNullAnalyzer, ReplaceEnumerableReturnNullCodeFix>(source, "NORRADOR04003");
        // Removing R1 leaves R2 as the first flagged method, so this run checks the array form of
        // the fix.
        var fixedArray = await AnalyzerRunner.FixAsync<EnumerableReturnNullAnalyzer, ReplaceEnumerableReturnNullCodeFix>(source.Replace("IEnumerable<int> R1() { return null; }", ""), "NORRADOR04003");

        Assert.Equal(new[] { "IEnumerable<int> R1() { return null; }", "string[] R2() { return null; }" }, flagged);
        Assert.Contains("return Enumerable.Empty<int>();", fixedSource);
        // Besides the empty value, the fix marks the return as NotNull with a fully qualified
        // attribute name.
        Assert.Contains("[return: System.Diagnostics.CodeAnalysis.NotNull]", fixedSource);
        Assert.Contains("return Array.Empty<string>();", fixedArray);
    }

    [Fact]
    public async Task StringJoinOverACollection_BecomesJoinStrings()
    {
        // Joining a whole collection is the target. The overload with a start index and count in H
        // is not flagged.
        var source = Code("""
            string A(List<string> l) => string.Join(",", l);
            string H(string[] a) => string.Join(",", a, 0, 1);
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<StringJoinAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<StringJoinAnalyzer, ReplaceStringJoinCodeFix>(source, "NORRADOR16009");

        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, Assert.Single(diagnostics).Severity);
        Assert.Contains("string A(List<string> l) => l.JoinStrings(\",\");", fixedSource);
    }

    [Fact]
    public async Task StaticIsNullOrWhiteSpace_BecomesExtensionCall()
    {
        // A and B are flagged, giving a count of two. H passes f?.Name, which this analyzer leaves
        // alone.
        var source = Code("""
            bool A(string s) => string.IsNullOrWhiteSpace(s);
            bool B(string s) => !string.IsNullOrWhiteSpace(s);
            bool H(F f) => string.IsNullOrWhiteSpace(f?.Name);
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<IsNullOrWhiteSpaceAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<IsNullOrWhiteSpaceAnalyzer, ReplaceIsNullOrWhiteSpaceCodeFix>(source, "NORRADOR16005");
        // Removing A makes B the first target, so the negated form is checked separately. Its fix
        // turns the ! and the static call into IsNotNullOrWhiteSpace.
        var fixedNegation = await AnalyzerRunner.FixAsync<IsNullOrWhiteSpaceAnalyzer, ReplaceIsNullOrWhiteSpaceCodeFix>(source.Replace("bool A(string s) => string.IsNullOrWhiteSpace(s);", ""), "NORRADOR16005");

        Assert.Equal(2, flagged.Length);
        Assert.Contains("bool A(string s) => s.IsNullOrWhiteSpace();", fixedSource);
        Assert.Contains("bool B(string s) => s.IsNotNullOrWhiteSpace();", fixedNegation);
    }

    [Fact]
    public async Task NegatedIsNullOrWhiteSpaceExtension_BecomesIsNotNullOrWhiteSpace()
    {
        // Only the negated extension call is rewritten. H's plain call stays.
        var source = Code("""
            bool A(string s) => !s.IsNullOrWhiteSpace();
            bool H(string s) => s.IsNullOrWhiteSpace();
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<IsNullOrWhiteSpaceInversionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<IsNullOrWhiteSpaceInversionAnalyzer, ReplaceIsNullOrWhiteSpaceInversionCodeFix>(source, "NORRADOR16007");

        Assert.Single(flagged);
        Assert.Contains("bool A(string s) => s.IsNotNullOrWhiteSpace();", fixedSource);
    }
}
