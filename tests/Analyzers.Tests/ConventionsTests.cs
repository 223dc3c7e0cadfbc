/*
 * Tests analyzers for team conventions on snippets wrapped by Code in namespace App. Every test
 * declares cases that should be reported next to cases that should not. Some run the matching code
 * fix on the first diagnostic of an id and check the rewritten text. The checks cover marker
 * attributes, Obsolete inheritance, SuppressMessage justifications, braces, required property
 * initializers, assembly-level checks, constructor dependency types, interface coverage and calls
 * inside loops.
 */
using Norrador.Core.Analyzers.Modules.Annotations.Analyzers;
using Norrador.Core.Analyzers.Modules.Annotations.CodeFixes;
using Norrador.Core.Analyzers.Modules.CodeConventions.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeCoverage.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeStyle.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeStyle.CodeFixes;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Analyzers;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.CodeFixes;
using Norrador.Core.Analyzers.Modules.InterfaceImplementations.Analyzers;
using Norrador.Core.Analyzers.Modules.Performance.Analyzers;

namespace Norrador.Core.Analyzers.Tests;

public class ConventionsTests
{
    /// <summary>
    /// Supplies the System and System.Diagnostics.CodeAnalysis usings, so Attribute, Obsolete and
    /// SuppressMessage resolve without qualification.
    /// </summary>
    private static string Code(string types) => """
        using System;
        using System.Diagnostics.CodeAnalysis;

        namespace App
        {

        """ + types + "\n}\n";

    [Fact]
    public async Task MessageHandlerWithoutUsedImplicitly_GetsIt()
    {
        // Derived inherits the handler interface through Handler and should be reported as well.
        // Marked already carries the attribute, and the attribute class is declared locally in
        // App.
        var source = Code("""
                public interface IAsyncMessageHandler<T> { }
                public class Handler : IAsyncMessageHandler<int> { }
                public class Derived : Handler { }
                [UsedImplicitly] public class Marked : IAsyncMessageHandler<int> { }
                public class UsedImplicitlyAttribute : Attribute { }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<UsedImplicitlyAttributeExistAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<UsedImplicitlyAttributeExistAnalyzer, AddUsedImplicitlyAttributeCodeFix>(source, "NORRADOR01001");

        Assert.Equal(new[] { "public class Handler : IAsyncMessageHandler<int> { }", "public class Derived : Handler { }" }, flagged);
        // The attribute is placed on its own line above the class at the class's indentation, and
        // the JetBrains.Annotations using is added.
        Assert.Contains("[UsedImplicitly]\n    public class Handler", fixedSource);
        Assert.Contains("using JetBrains.Annotations;", fixedSource);
    }

    [Fact]
    public async Task OverrideOfObsoleteMethod_GetsTheAttribute()
    {
        // Only the override that lacks the base method's Obsolete attribute is reported. The using
        // is removed so that the fix has to add it back.
        var source = Code("""
                public class Base { [Obsolete("old")] public virtual void Run() { } }
                public class Derived : Base { public override void Run() { } }
                public class Marked : Base { [Obsolete("old")] public override void Run() { } }
            """).Replace("using System;\n", "");

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<ObsoleteMethodDefinitionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<ObsoleteMethodDefinitionAnalyzer, AddObsoleteMethodAttributeCodeFix>(source, "NORRADOR01002");

        Assert.Equal(new[] { "public class Derived : Base { public override void Run() { } }" }, flagged);
        // The fix copies the base attribute together with its message argument.
        Assert.Contains("public class Derived : Base { [Obsolete(\"old\")] public override void Run() { } }", fixedSource);
        Assert.Contains("using System;", fixedSource);
    }

    private const string Suppressions = """
            public class S
            {
                [SuppressMessage("Style", "IDE0060")] public void A(int x) { }
                [SuppressMessage("ReSharper", "UnusedParameter", Justification = "why")] public void B(int x) { }
                [SuppressMessage("Style", "IDE0060", Justification = "")] public void C(int x) { }
                [SuppressMessage("Style", "IDE0060", Justification = "why")] public void D(int x) { }
            }
        """;

    [Fact]
    public async Task SuppressionsOutsideReSharper_AreReportedForReview()
    {
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<SuppressMessageAttributeAnalyzer>(Code(Suppressions));

        Assert.Equal(3, diagnostics.Length);
        Assert.All(diagnostics, x => Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, x.Severity));
    }

    [Fact]
    public async Task SuppressionWithoutJustification_GetsAnEmptyOne()
    {
        var source = Code(Suppressions);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<SuppressMessageAttributeJustificationArgumentExistAnalyzer>(source);
        // Only A lacks the Justification argument, and the fix adds it as an empty string.
        var fixedSource = await AnalyzerRunner.FixAsync<SuppressMessageAttributeJustificationArgumentExistAnalyzer, AddAttributeJustificationArgumentCodeFix>(source, "NORRADOR01004");

        Assert.Equal(new[] { "[SuppressMessage(\"Style\", \"IDE0060\")] public void A(int x) { }" }, flagged);
        Assert.Contains("[SuppressMessage(\"Style\", \"IDE0060\", Justification = \"\")] public void A(int x) { }", fixedSource);
    }

    [Fact]
    public async Task EmptyJustification_IsReported()
    {
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<SuppressMessageAttributeJustificationArgumentValidAnalyzer>(Code(Suppressions));

        // Only C is reported, because an empty justification counts as invalid while a missing one
        // is handled by the analyzer above.
        Assert.Equal(new[] { "[SuppressMessage(\"Style\", \"IDE0060\", Justification = \"\")] public void C(int x) { }" }, flagged);
    }

    [Fact]
    public async Task BodiesWithoutBraces_AreWrapped()
    {
        // The if and else bodies and the for body lack braces, giving three diagnostics. An else
        // followed by another if is not counted as a missing block.
        var source = Code("""
                public class B
                {
                    public void M(bool b)
                    {
                        if (b) M(b); else M(!b);
                        for (var i = 0; i < 1; i++) b = !b;
                        if (b) { } else if (!b) { }
                    }
                }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<StatementsBlockBracesExistAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<StatementsBlockBracesExistAnalyzer, AddStatementBracesCodeFix>(source, "NORRADOR03003");

        Assert.Equal(3, diagnostics.Length);
        // A single fix wraps only the first reported statement, so the else body stays unbraced.
        Assert.Contains("if (b) { M(b); } else M(!b);", fixedSource);
    }

    [Fact]
    public async Task InitializerOfARequiredProperty_IsRemoved()
    {
        // Only X is both required and initialized. Y has no initializer, and Z is not required.
        var source = Code("""
                public class R { public required int X { get; set; } = 5; public required int Y { get; set; } public int Z { get; set; } = 1; }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<RequiredPropertyInitializerAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<RequiredPropertyInitializerAnalyzer, RemovePropertyInitializerCodeFix>(source, "NORRADOR03007");

        Assert.Single(diagnostics);
        // The initializer and its semicolon are removed together.
        Assert.Contains("public required int X { get; set; } public", fixedSource);
    }

    [Fact]
    public async Task ProgramWithoutConventionsPackage_IsReported()
    {
        const string program = "public class Program { }";

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<CodeConventionsAnalyzer>(program);
        // Declaring the marker interface under its expected namespace is enough to silence
        // NORRADOR14001.
        var withMarker = await AnalyzerRunner.DiagnosticsAsync<CodeConventionsAnalyzer>(
            program + "\nnamespace Norrador.Core.CodeConventions { public interface IPackageExistMarkerType { } }");

        Assert.Equal("NORRADOR14001", Assert.Single(diagnostics).Id);
        Assert.Empty(withMarker);
    }

    [Fact]
    public async Task TestProjectWithoutCoverageExclusion_IsReported()
    {
        // Declaring Xunit's FactAttribute is enough to make a snippet count as a test project.
        const string testProject = "namespace Xunit { public class FactAttribute : System.Attribute { } }";

        // One analyzer instance sees both projects, as in a build of a solution.
        var analyzer = new CodeCoverageAssemblyAnalyzer();
        // The same instance analyzes both compilations, and each gets its own assembly name from
        // AnalyzerRunner. The assembly-level ExcludeFromCodeCoverage attribute silences the first.
        var excluded = await AnalyzerRunner.DiagnosticsAsync(analyzer,
            "using System.Diagnostics.CodeAnalysis;\n[assembly: ExcludeFromCodeCoverage]\n" + testProject);
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync(analyzer, testProject);

        Assert.Equal("NORRADOR14002", Assert.Single(diagnostics).Id);
        Assert.Empty(excluded);
    }

    [Fact]
    public async Task DependencyOnlyUsedThroughItsInterface_IsRetyped()
    {
        // UsesFoo calls only Run, which IFoo declares, so its dependency can be retyped. UsesOnly
        // calls Only, which the interface lacks, so it is not reported.
        var source = Code("""
                public interface IFoo { void Run(); }
                public class Foo : IFoo { public void Run() { } public void Only() { } }
                public class UsesFoo { private readonly Foo _foo; public UsesFoo(Foo foo) { _foo = foo; } public void Go() => _foo.Run(); }
                public class UsesOnly { private readonly Foo _foo; public UsesOnly(Foo foo) { _foo = foo; } public void Go() => _foo.Only(); }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<ConstructorsDependencyInjectionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<ConstructorsDependencyInjectionAnalyzer, ConstructorsDependencyInjectionCodeFix>(source, "NORRADOR05002");

        Assert.Single(diagnostics);
        // The field and the constructor parameter are both changed to the interface.
        Assert.Contains("public class UsesFoo { private readonly IFoo _foo; public UsesFoo(IFoo foo)", fixedSource);
    }

    [Fact]
    public async Task PublicMethodMissingFromTheInterface_IsReported()
    {
        // Extra is reported, but the static Helper and the ToString override are not.
        // CheckAttribute derives from Attribute, so its own Extra is not reported.
        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<InterfaceImplementationsAnalyzer>(Code("""
                public interface IService { void Do(); }
                public class Service : IService
                {
                    public void Do() { }
                    public void Extra() { }
                    public static void Helper() { }
                    public override string ToString() => "";
                }
                public class CheckAttribute : Attribute, IService { public void Do() { } public void Extra() { } }
            """));

        var diagnostic = Assert.Single(diagnostics);
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Hidden, diagnostic.Severity);
        // The diagnostic's span covers Extra's declaration.
        Assert.Contains("Extra", diagnostic.Location.SourceTree!.GetText().ToString(diagnostic.Location.SourceSpan));
    }

    [Fact]
    public async Task CallsInsideLoops_OnHttpClientOrConfiguredTypes_AreReported()
    {
        // The HttpClient call inside the loop is always reported. Save is reported only once
        // MyRepo is configured, and the call after the loop never is.
        var source = Code("""
                public class MyRepo { public void Save() { } }
                public class Loops
                {
                    public void L(System.Net.Http.HttpClient c, MyRepo r)
                    {
                        for (var i = 0; i < 3; i++) { c.GetAsync("x"); r.Save(); }
                        c.GetAsync("y");
                    }
                }
            """);

        var withoutOptions = await AnalyzerRunner.DiagnosticsAsync<PerformanceLoopAnalyzer>(source);
        // The JSON reaches the analyzer as an additional file that AnalyzerRunner names
        // Norrador.Analyzers.json.
        var withOptions = await AnalyzerRunner.DiagnosticsAsync<PerformanceLoopAnalyzer>(source,
            """{"PerformanceLoopAnalyzerConfig":{"Types":["MyRepo"],"Namespaces":[]}}""");

        Assert.Single(withoutOptions);
        Assert.Equal(2, withOptions.Length);
    }
}
