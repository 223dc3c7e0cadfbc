using Norrador.Core.Analyzers.Modules.Alphabet.Analyzers;
using Norrador.Core.Analyzers.Modules.Annotations.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.Analyzers;
using Norrador.Core.Analyzers.Modules.Enumerables.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class BuildIssueTests
{
    [Fact]
    public async Task CyrillicIdentifiers_AreReportedOncePerIdentifier()
    {
        // The method name and the local variable in the first method should each give one
        // diagnostic; the Latin names give none.
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<IdentifierCyrillicCharactersAnalyzer>(
            "class C { public void Кириллица() { var имя = 1; } public void Latin() { var name = 1; } }");
        // A nested class name and a field name are also reported, one diagnostic each.
        var nested = await AnalyzerRunner.DiagnosticsAsync<IdentifierCyrillicCharactersAnalyzer>(
            "class C { class Вложенный { int поле; } }");

        Assert.Equal(new[] { "NORRADOR03002", "NORRADOR03002" }, diagnostics.Select(x => x.Id));
        Assert.Equal(2, nested.Length);
    }

    [Fact]
    public async Task PragmaWarningDisable_IsReported_ExceptForObsoleteWarnings()
    {
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<PragmaWarningAnalyzer>("""
            class C
            {
                void A()
                {
            #pragma warning disable CS0168
                    int x;
                }

                void B()
                {
            #pragma warning disable CS0618
                }
            }
            """);

        var diagnostic = Assert.Single(diagnostics);
        Assert.Equal("NORRADOR01006", diagnostic.Id);
        Assert.Equal(4, diagnostic.Location.GetLineSpan().StartLinePosition.Line);
    }

    [Fact]
    public async Task CountGreaterThanZero_IsReplacedByAny()
    {
        // Comparing Count with 0 and Length with 0 is reported, but comparing Count with 5 is not,
        // which leaves two diagnostics.
        const string source = """
            using System.Collections.Generic;

            class C
            {
                bool A(List<int> l) => l.Count > 0;
                bool B(List<int> l) => l.Count > 5;
                bool E(int[] a) => a.Length == 0;
            }
            """;

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<EnumerableLengthCheckAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EnumerableLengthCheckAnalyzer,
            ReplaceEnumerableLengthCheckCodeFix>(source, "NORRADOR17001");

        // Once A's comparison is replaced, the first NORRADOR17001 diagnostic is the one on E, so
        // this run shows an equality with zero becoming a negated Any.
        var fixedEmpty = await AnalyzerRunner.FixAsync<EnumerableLengthCheckAnalyzer,
            ReplaceEnumerableLengthCheckCodeFix>(source.Replace("l.Count > 0", "l.Any()"), "NORRADOR17001");

        Assert.Equal(2, diagnostics.Length);
        Assert.Contains("bool A(List<int> l) => l.Any();", fixedSource);
        Assert.Contains("bool E(int[] a) => !a.Any();", fixedEmpty);
        Assert.Contains("using System.Linq;", fixedSource);
        Assert.Contains("bool B(List<int> l) => l.Count > 5;", fixedSource);
    }
}
