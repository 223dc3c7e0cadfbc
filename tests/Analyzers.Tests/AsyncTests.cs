/*
 * Tests the async analyzers and their code fixes against snippets built by Code. Each test writes
 * members that must be reported next to members that must not, runs one analyzer through
 * AnalyzerRunner, and checks either the trimmed flagged lines or the diagnostic count. Where a fix
 * exists, it is applied to the first diagnostic with the given id and the new text is searched for
 * the expected statement. Some tests first strip a using directive from the snippet, so that the
 * assertion also shows the fix adding that directive back.
 */
using Norrador.Core.Analyzers.Modules.Async.Analyzers;
using Norrador.Core.Analyzers.Modules.Async.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class AsyncTests
{
    /// <summary>
    /// Wraps the members in class Loader inside Norrador.App and declares the suppression attribute
    /// that the cancellation token test uses. The raw literal's indentation is stripped down to the
    /// closing quotes, so the namespace sits at column 0 and the class at 4. Members written at 20
    /// spaces in the tests keep 8, which is the indentation the fixed-text assertions expect. The
    /// appended tail closes the class and the namespace.
    /// </summary>
    private static string Code(string members) => """
        using System;
        using System.Collections.Generic;
        using System.Runtime.CompilerServices;
        using System.Threading;
        using System.Threading.Tasks;

        namespace Norrador.App
        {
            public class SuppressAddCancellationTokenWarningAttribute : Attribute { }

            public class Loader
            {

        """ + members + "\n    }\n}\n";

    [Fact]
    public async Task AsyncMethodWithoutSuffix_IsRenamed()
    {
        var source = Code("""
                    public async Task Load() { await Task.Delay(1); }
                    public async Task LoadAsync() { await Task.Delay(1); }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<AsyncSuffixAnalyzer>(source);
        // The fix is applied to the first NORRADOR03001 diagnostic, which is the one on Load.
        var fixedSource = await AnalyzerRunner.FixAsync<AsyncSuffixAnalyzer, AddAsyncMethodSuffixCodeFix>(source, "NORRADOR03001");

        Assert.Equal(new[] { "public async Task Load() { await Task.Delay(1); }" }, flagged);
        // The rename gives Load the same name as the method that follows it, so the two adjacent
        // LoadAsync declarations are matched together.
        Assert.Contains("public async Task LoadAsync() { await Task.Delay(1); }\n        public async Task LoadAsync()", fixedSource);
    }

    [Fact]
    public async Task NamesTheMethodDoesNotOwn_AreNotReported()
    {
        // The lone closing brace ends Loader early, and the tail that Code appends then closes
        // Derived. Main, the override and the explicit implementation take their names from
        // elsewhere, so only the virtual Run and the interface member Go should be reported.
        var source = Code("""
                    public static async Task Main() { await Task.Delay(1); }
                    public virtual Task Run() => Task.CompletedTask;
                }

                public interface IRun { Task Go(); }

                public class Derived : Loader, IRun
                {
                    public override Task Run() => Task.CompletedTask;
                    Task IRun.Go() => Task.CompletedTask;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<AsyncSuffixAnalyzer>(source);

        // The flagged lines follow source order, because AnalyzerRunner sorts diagnostics by their
        // start position.
        Assert.Equal(new[] { "public virtual Task Run() => Task.CompletedTask;", "public interface IRun { Task Go(); }" }, flagged);
    }

    [Fact]
    public async Task GetAwaiterGetResult_BecomesAwait()
    {
        var source = Code("""
                    Task<int> Compute() => Task.FromResult(1);
                    async Task RunAsync() { var r = Compute().GetAwaiter().GetResult(); var s = await Compute(); }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<GetAwaiterResultAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<GetAwaiterResultAnalyzer, ReplaceGetAwaiterResultInvocationCodeFix>(source, "NORRADOR03005");

        Assert.Single(flagged);
        // Only the blocking call is rewritten; the statement that already awaits is left
        // unchanged.
        Assert.Contains("var r = await Compute();", fixedSource);
    }

    [Fact]
    public async Task AsyncEnumerableMembers_AreReported()
    {
        // A property typed IAsyncEnumerable is reported, while a method returning a Task of a list
        // is not.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<AsyncEnumerableTypeAnalyzer>(Code("""
                    public IAsyncEnumerable<int> Items { get; set; }
                    public Task<List<int>> List() => null;
            """));

        Assert.Equal(new[] { "public IAsyncEnumerable<int> Items { get; set; }" }, flagged);
    }

    [Fact]
    public async Task AsyncMethodWithoutToken_GetsATokenParameter()
    {
        // The using is removed so that the fix has to add it back, which is why WithAsync spells
        // out the token type in full. WithAsync already takes a token and SuppressedAsync carries
        // the suppression attribute, so only LoadAsync remains.
        var source = Code("""
                    public async Task LoadAsync() { await Task.Delay(1); }
                    public async Task WithAsync(System.Threading.CancellationToken ct) { await Task.Delay(1, ct); }
                    [SuppressAddCancellationTokenWarning] public async Task SuppressedAsync() { await Task.Delay(1); }
            """).Replace("using System.Threading;\n", "");

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<CancellationTokenParameterAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<CancellationTokenParameterAnalyzer, AddCancellationTokenParameterCodeFix>(source, "NORRADOR04001");

        Assert.Single(flagged);
        // The fix names the new parameter token.
        Assert.Contains("public async Task LoadAsync(CancellationToken token)", fixedSource);
        Assert.Contains("using System.Threading;", fixedSource);
    }

    [Fact]
    public async Task CancellationTokenNone_IsReplacedByTheMethodsToken()
    {
        var source = Code("""
                    public async Task LoadAsync(CancellationToken ct) { await Task.Delay(1, CancellationToken.None); }
                    public async Task OtherAsync(CancellationToken ct) { await Task.Delay(1, ct); }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<CancellationTokenNoneAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<CancellationTokenNoneAnalyzer, ReplaceCancellationTokenNoneCodeFix>(source, "NORRADOR04002");

        Assert.Single(flagged);
        // Matching up to the start of OtherAsync shows that the replacement used the method's own
        // ct parameter.
        Assert.Contains("await Task.Delay(1, ct); }\n        public async Task OtherAsync", fixedSource);
    }

    [Fact]
    public async Task AsyncIteratorToken_GetsEnumeratorCancellation()
    {
        // The parameter in StreamAsync carries an unrelated attribute, so a token with some
        // attribute does not satisfy the check; only EnumeratorCancellation does. Removing the
        // using makes the fix restore it.
        var source = Code("""
                    public async IAsyncEnumerable<int> StreamAsync([System.ComponentModel.Description("t")] CancellationToken ct) { yield return 1; }
                    public async IAsyncEnumerable<int> MarkedAsync([EnumeratorCancellation] CancellationToken ct) { yield return 1; }
            """).Replace("using System.Runtime.CompilerServices;\n", "");

        var flagged = await AnalyzerRunner.DiagnosticsAsync<AsyncEnumerableCancellationTokenParameterAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<AsyncEnumerableCancellationTokenParameterAnalyzer, AddCancellationTokenParameterAttributeCodeFix>(source, "NORRADOR04004");

        Assert.Single(flagged);
        // The fix appends a second attribute list directly after the existing one instead of
        // merging the two.
        Assert.Contains("StreamAsync([System.ComponentModel.Description(\"t\")][EnumeratorCancellation] CancellationToken ct)", fixedSource);
        Assert.Contains("using System.Runtime.CompilerServices;", fixedSource);
    }
}
