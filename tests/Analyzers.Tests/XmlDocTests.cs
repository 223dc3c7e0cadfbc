/*
 * Tests the XML documentation analyzers and their code fixes on sources built from Foo, which
 * opens namespace N with a fully documented IFoo that the inheritdoc cases point at. InNamespace
 * appends types and closes the namespace, while InClass first opens a documented class C for
 * member cases. Tests check the flagged lines or apply one code fix by diagnostic id. Expected doc
 * lines carry the indentation of the member they precede: four spaces for types, eight for
 * members.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Analyzers;
using Norrador.Core.Analyzers.Modules.XmlDoc.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class XmlDocTests
{
    /// <summary>
    /// The literal ends with namespace N still open, so each helper must close it.
    /// </summary>
    private const string Foo = """
        namespace N
        {
            /// <summary>Foo.</summary>
            public interface IFoo
            {
                /// <summary>Does.</summary>
                /// <param name="x">X.</param>
                /// <returns>Result.</returns>
                int Do(int x);
            }

        """;

    /// <summary>
    /// The appended string closes C and then N.
    /// </summary>
    private static string InClass(string members) => Foo + """
            /// <summary>C.</summary>
            public class C
            {

        """ + members + "\n    }\n}\n";

    private static string InNamespace(string types) => Foo + types + "\n}\n";

    [Fact]
    public async Task MissingDocumentation_IsAddedToTypeAndMembers()
    {
        // Hidden is internal and is not expected to be flagged; only the public NoDocs line is.
        var source = InNamespace("""
            public class NoDocs { public int Value { get; set; } }
            internal class Hidden { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocAnalyzer, XmlDocCodeFix>(source, "NORRADOR13001");

        Assert.Equal(new[] { "public class NoDocs { public int Value { get; set; } }" }, flagged);
        // Splitting on "<summary>" gives one more piece than there are occurrences. IFoo and its
        // Do already have two, so four means the rewrite documented NoDocs and Value and nothing
        // else.
        Assert.Equal(4, fixedSource.Split("<summary>").Length - 1);
    }

    [Fact]
    public async Task EmptySummaryWithoutKnownText_IsReported()
    {
        // A summary holding only whitespace counts as empty; F's filled summary is not reported.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocEmptySummaryTagAnalyzer>(InNamespace("""
            /// <summary>
            /// </summary>
            public class E { }

            /// <summary>Filled.</summary>
            public class F { }
            """));

        Assert.Equal(new[] { "public class E { }" }, flagged);
    }

    [Fact]
    public async Task EmptyParamWithoutKnownText_IsReported()
    {
        // Only M1's param tag has no text.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocEmptyParamTagAnalyzer>(InClass("""
            /// <summary>M.</summary>
            /// <param name="s"></param>
            public string M1(string s) => s;

            /// <summary>M.</summary>
            /// <param name="t">T.</param>
            public string M2(string t) => t;
            """));

        Assert.Equal(new[] { "public string M1(string s) => s;" }, flagged);
    }

    [Fact]
    public async Task EmptyReturnsWithoutKnownText_IsReportedOnlyForValueReturningMethods()
    {
        // M2 returns void, so its empty returns tag is not reported.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocEmptyReturnsTagAnalyzer>(InClass("""
            /// <summary>M.</summary>
            /// <returns></returns>
            public string M1(string s) => s;

            /// <summary>M.</summary>
            /// <returns></returns>
            public void M2() { }
            """));

        Assert.Equal(new[] { "public string M1(string s) => s;" }, flagged);
    }

    [Fact]
    public async Task ReturnsTag_IsAddedWhereAValueIsReturned_AndRemovedWhereNone()
    {
        // M3 returns int with no returns tag, and M4 is void yet has one. M5 returns a non-generic
        // Task, which is expected to need no tag.
        var source = InClass("""
            /// <summary>M.</summary>
            public int M3() => 1;

            /// <summary>M.</summary>
            /// <returns>Nothing.</returns>
            public void M4() { }

            /// <summary>M.</summary>
            public System.Threading.Tasks.Task M5() => null;
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<XmlDocReturnsTagAnalyzer>(source);
        var added = await AnalyzerRunner.FixAsync<XmlDocReturnsTagAnalyzer, AddReturnsTagCodeFix>(source, "NORRADOR13005");
        var removed = await AnalyzerRunner.FixAsync<XmlDocReturnsTagAnalyzer, RemoveReturnsTagCodeFix>(source, "NORRADOR13006");

        // The exact sequence shows M3 raises the add diagnostic, M4 the remove one, and M5
        // nothing.
        Assert.Equal(new[] { "NORRADOR13005", "NORRADOR13006" }, diagnostics.Select(x => x.Id));
        // The new returns tag goes right after the summary at the member indentation of eight
        // spaces.
        Assert.Contains("/// <summary>M.</summary>\n        /// <returns>", added);
        Assert.DoesNotContain("Nothing.", removed);
        Assert.Contains("/// <summary>M.</summary>\n        public void M4() { }", removed);
    }

    [Fact]
    public async Task InheritDocWithoutCref_GetsTheInterfaceAsCref()
    {
        // Foo's class-level inheritdoc has no cref and is flagged, while Bar's names IFoo. The
        // member's doc comment shares the class line, which is why it appears in the expected
        // flagged text; Do itself is not flagged.
        var source = InNamespace("""
            /// <inheritdoc />
            public class Foo : IFoo { /// <inheritdoc />
            public int Do(int x) => x; }

            /// <inheritdoc cref="IFoo" />
            public class Bar : IFoo { /// <inheritdoc />
            public int Do(int x) => x; }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocInheritDocTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocInheritDocTagAnalyzer, AddInheritDocCrefCodeFix>(source, "NORRADOR13007");

        Assert.Equal(new[] { "public class Foo : IFoo { /// <inheritdoc />" }, flagged);
        // The cref is filled with the implemented interface.
        Assert.Contains("/// <inheritdoc cref=\"IFoo\" />\n    public class Foo", fixedSource);
    }

    [Fact]
    public async Task NonsensicalInheritDoc_IsReplacedBySummary()
    {
        // Disp's only base is System.IDisposable, and its inheritdoc should be reported. Foo's
        // should not, since IFoo is declared with docs in this source.
        var source = InNamespace("""
            /// <inheritdoc />
            public class Disp : System.IDisposable { /// <inheritdoc />
            public void Dispose() { } }

            /// <inheritdoc />
            public class Foo : IFoo { /// <inheritdoc />
            public int Do(int x) => x; }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocNonsensicalInheritDocTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocNonsensicalInheritDocTagAnalyzer, AddSummaryTagCodeFix>(source, "NORRADOR13008");

        Assert.Equal(new[] { "public class Disp : System.IDisposable { /// <inheritdoc />" }, flagged);
        // The replacement is an empty three-line summary at type indentation.
        Assert.Contains("/// <summary>\n    /// \n    /// </summary>\n    public class Disp", fixedSource);
    }

    [Fact]
    public async Task MissingParamTag_IsAddedAfterTheSummary()
    {
        // M5's parameter a has no param tag, while M6 is complete.
        var source = InClass("""
            /// <summary>M.</summary>
            public void M5(int a) { }

            /// <summary>M.</summary>
            /// <param name="b">B.</param>
            public void M6(int b) { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocParamTagExpectedAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocParamTagExpectedAnalyzer, AddParamTagCodeFix>(source, "NORRADOR13009");

        Assert.Equal(new[] { "public void M5(int a) { }" }, flagged);
        // The empty param tag is inserted directly after the summary.
        Assert.Contains("/// <summary>M.</summary>\n        /// <param name=\"a\"></param>\n        public void M5", fixedSource);
    }

    [Fact]
    public async Task ParamTagNamingNoParameter_IsRemoved()
    {
        // M6 has no parameters yet documents b, while M7's tag matches its parameter c.
        var source = InClass("""
            /// <summary>M.</summary>
            /// <param name="b">B.</param>
            public void M6() { }

            /// <summary>M.</summary>
            /// <param name="c">C.</param>
            public void M7(int c) { }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<XmlDocUnexpectedParamTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocUnexpectedParamTagAnalyzer, RemoveParamTagsCodeFix>(source, "NORRADOR13010");

        // Single pins one diagnostic, on M6 only, raised as an error.
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Error, Assert.Single(diagnostics).Severity);
        Assert.Contains("/// <summary>M.</summary>\n        public void M6() { }", fixedSource);
        Assert.Contains("<param name=\"c\">C.</param>", fixedSource);
    }

    [Fact]
    public async Task InheritDocOnInterface_IsReplacedBySummary()
    {
        // Inheritdoc on an interface is reported, and the rewrite replaces it with a summary.
        var source = InNamespace("""
            /// <inheritdoc />
            public interface IBar { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocDeniedInheritDocTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocDeniedInheritDocTagAnalyzer, AddSummaryTagCodeFix>(source, "NORRADOR13011");

        Assert.Equal(new[] { "public interface IBar { }" }, flagged);
        Assert.DoesNotContain("inheritdoc", fixedSource);
    }

    [Fact]
    public async Task EmptyParamWithKnownText_IsFilled()
    {
        // Only id has a built-in text, and a single diagnostic covers the method.
        var source = InClass("""
            /// <summary>M.</summary>
            /// <param name="id"></param>
            /// <param name="s"></param>
            public void M2(int id, string s) { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocFillParamTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocFillParamTagAnalyzer, FillXmlDocTagsCodeFix>(source, "NORRADOR13012");

        Assert.Single(flagged);
        // The filled text is the built-in wording for a parameter named id.
        Assert.Contains("<param name=\"id\">Идентификатор</param>", fixedSource);
    }

    [Fact]
    public async Task EmptySummaryWithKnownText_IsFilled_FromBuiltInTextsOrTheOptionsFile()
    {
        // The name goes in through Replace because string.Format would reject the literal braces
        // of the accessor list.
        const string property = """
            /// <summary>
            /// </summary>
            public int {0} { get; set; }

            """;
        var builtIn = InClass(property.Replace("{0}", "Id"));
        // Total takes its text from the options JSON and Other finds none, so only Total is
        // flagged; builtIn checks that Id is filled without any options.
        var configured = InClass(property.Replace("{0}", "Total") + property.Replace("{0}", "Other"));
        // The JSON maps the property name Total to a summary under XmlDoc.PropertiesDocumentations
        // and is passed to both the flagging run and the code fix.
        const string options = """{"XmlDoc":{"PropertiesDocumentations":{"Total":"Итого"}}}""";

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocFillSummaryTagAnalyzer>(configured, options);
        var fixedBuiltIn = await AnalyzerRunner.FixAsync<XmlDocFillSummaryTagAnalyzer, FillXmlDocTagsCodeFix>(builtIn, "NORRADOR13013");
        var fixedConfigured = await AnalyzerRunner.FixAsync<XmlDocFillSummaryTagAnalyzer, FillXmlDocTagsCodeFix>(configured, "NORRADOR13013", options: options);

        Assert.Equal(new[] { "public int Total { get; set; }" }, flagged);
        Assert.Contains("/// Идентификатор\n", fixedBuiltIn);
        Assert.Contains("/// Итого\n", fixedConfigured);
    }

    [Fact]
    public async Task EmptyReturnsWithKnownText_IsFilled()
    {
        // CancellationToken is a return type with a built-in returns text.
        var source = InClass("""
            /// <summary>M.</summary>
            /// <returns></returns>
            public System.Threading.CancellationToken M7() => default;
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocFillReturnsTagAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocFillReturnsTagAnalyzer, FillXmlDocTagsCodeFix>(source, "NORRADOR13014");

        Assert.Single(flagged);
        Assert.Contains("Токен отмены операции", fixedSource);
    }

    [Fact]
    public async Task HandWrittenSummaryOnAnImplementation_BecomesInheritDoc()
    {
        // Foo.Do implements IFoo.Do but carries a hand-written summary; Bar.Do already uses
        // inheritdoc.
        var source = InNamespace("""
            /// <inheritdoc />
            public class Foo : IFoo
            {
                /// <summary>Hand written.</summary>
                /// <param name="x">X.</param>
                /// <returns>Value.</returns>
                public int Do(int x) => x;
            }

            /// <inheritdoc />
            public class Bar : IFoo
            {
                /// <inheritdoc />
                public int Do(int x) => x;
            }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<XmlDocUnexpectedSummaryAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<XmlDocUnexpectedSummaryAnalyzer, AddInheritDocCodeFix>(source, "NORRADOR13015");

        Assert.Single(flagged);
        Assert.DoesNotContain("Hand written.", fixedSource);
        // Only the summary is swapped for inheritdoc; the param and returns lines stay in place.
        Assert.Contains("/// <inheritdoc />\n        /// <param name=\"x\">X.</param>\n        /// <returns>Value.</returns>\n        public int Do", fixedSource);
    }
}
