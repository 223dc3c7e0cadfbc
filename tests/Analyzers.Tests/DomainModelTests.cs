/*
 * Checks the analyzers and fixes for classes that implement INorradorDomainModel. The rules cover
 * having a constructor, keeping constructors private, providing Create and Restore factory
 * methods, offering set methods for private setters, and keeping setters private. Model builds
 * such a class with the given members, plus a Tag class and the marker interface declarations.
 * Each test runs an analyzer on a flagged source and usually on a harmless variant that must give
 * no diagnostics. It then applies a fix by id and checks the generated text.
 */
using Norrador.Core.Analyzers.Modules.DDD.Analyzers;
using Norrador.Core.Analyzers.Modules.DDD.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class DomainModelTests
{
    /// <summary>
    /// A $$ raw string, so {{name}} is interpolated and the single braces stay literal. Tag exists
    /// so that list properties have an element type.
    /// </summary>
    private static string Model(string members, string name = "Book") => $$"""
        using System.Collections.Generic;
        using Norrador.Core.BaseDomainModels.Interfaces;

        namespace App
        {
            public class {{name}} : INorradorDomainModel
            {

        """ + members + """

            }

            public class Tag { }
        }

        namespace Norrador.Core.BaseDomainModels.Interfaces { public interface INorradorDomainModel {} public interface INorradorValueObject {} }
        """;

    [Fact]
    public async Task ModelWithoutConstructor_GetsAPrivateOneTakingEveryProperty()
    {
        // Two properties and no constructor. The expected fix takes them as camelCase parameters
        // in declaration order, giving (string title, int count).
        var source = Model("""
                    public string Title { get; private set; }
                    public int Count { get; private set; }
            """);
        var harmless = Model("""
                    public Book(string title) { Title = title; }
                    public string Title { get; private set; }
            """);

        // The nested Page has a property of its own. The expected constructor takes only title, so
        // nested-type members must not become parameters.
        var withNestedType = Model("""
                    public string Title { get; private set; }
                    public class Page { public int Number { get; set; } }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<DomainModelConstructorExistsAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DomainModelConstructorExistsAnalyzer, DomainModelConstructorExistsCodeFix>(source, "NORRADOR07001");
        var fixedWithNestedType = await AnalyzerRunner.FixAsync<DomainModelConstructorExistsAnalyzer, DomainModelConstructorExistsCodeFix>(withNestedType, "NORRADOR07001");

        Assert.Single(flagged);
        Assert.Empty(await AnalyzerRunner.DiagnosticsAsync<DomainModelConstructorExistsAnalyzer>(harmless));
        Assert.Contains("private Book(string title, int count)", fixedSource);
        // The generated constructor must be inserted before the first property, not appended at
        // the end of the class.
        Assert.True(fixedSource.IndexOf("private Book(", StringComparison.Ordinal) < fixedSource.IndexOf("public string Title", StringComparison.Ordinal));
        Assert.Contains("private Book(string title)", fixedWithNestedType);
    }

    [Fact]
    public async Task PublicConstructor_BecomesPrivate()
    {
        // Only the public constructor is flagged. The protected one is left as it is.
        var source = Model("""
                    public Book(string title) { Title = title; }
                    protected Book() { }
                    public string Title { get; private set; }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<DomainModelConstructorModifierAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DomainModelConstructorModifierAnalyzer, DomainModelConstructorModifierCodeFix>(source, "NORRADOR07002");

        Assert.Equal(new[] { "public Book(string title) { Title = title; }" }, flagged);
        Assert.Contains("private Book(string title) { Title = title; }", fixedSource);
    }

    [Fact]
    public async Task ModelWithoutCreateOrRestore_GetsThem()
    {
        var source = Model("""
                    public Book(string title) { Title = title; }
                    public string Title { get; private set; }
            """);
        // Adds both factory methods before Title by text replacement, which depends on the
        // eight-space indentation of "public string Title" in the built source.
        var harmless = source.Replace("public string Title", "public static Book Create(string title) => new(title);\n        public static Book Restore(string title) => new(title);\n        public string Title");

        var created = await AnalyzerRunner.FixAsync<DomainModelCreateMethodExistsAnalyzer, DomainModelCreateMethodExistsCodeFix>(source, "NORRADOR07003");
        var restored = await AnalyzerRunner.FixAsync<DomainModelRestoreMethodExistsAnalyzer, DomainModelRestoreMethodExistsCodeFix>(source, "NORRADOR07005");
        // Restore is reported at Info severity. Both fixes build the factory from the
        // constructor's parameters and add a documentation summary with a fixed text.
        var restoreDiagnostic = Assert.Single(await AnalyzerRunner.DiagnosticsAsync<DomainModelRestoreMethodExistsAnalyzer>(source));

        Assert.Empty(await AnalyzerRunner.DiagnosticsAsync<DomainModelCreateMethodExistsAnalyzer>(harmless));
        Assert.Empty(await AnalyzerRunner.DiagnosticsAsync<DomainModelRestoreMethodExistsAnalyzer>(harmless));
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, restoreDiagnostic.Severity);
        Assert.Contains("/// Создать", created);
        Assert.Contains("public static Book Create(string title) => new(title);", created);
        Assert.Contains("/// Восстановить", restored);
        Assert.Contains("public static Book Restore(string title) => new(title);", restored);
    }

    [Fact]
    public async Task PrivateSetterThatNoMethodSets_GetsASetMethod()
    {
        // Title is assigned in the constructor and is still flagged, so a constructor assignment
        // does not count as a setting method. Tags is flagged as well.
        var source = Model("""
                    private Book(string title) { Title = title; }
                    public string Title { get; private set; }
                    public List<Tag> Tags { get; private set; }
            """);
        // Rename assigns Title from a method, which is what clears the diagnostic.
        var harmless = Model("""
                    private Book(string title) { Title = title; }
                    public string Title { get; private set; }
                    public void Rename(string t) { Title = t; }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<DomainModelsPropertyInitializerAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DomainModelsPropertyInitializerAnalyzer, DomainModelPropertyInitializerCodeFix>(source, "NORRADOR07004");
        // Making Title publicly settable leaves only Tags to fix. For a list, the expected method
        // adds one element, and its name and parameter use the singular form (AddTag, tag).
        var fixedList = await AnalyzerRunner.FixAsync<DomainModelsPropertyInitializerAnalyzer, DomainModelPropertyInitializerCodeFix>(
            source.Replace("public string Title { get; private set; }", "public string Title { get; set; }"), "NORRADOR07004");
        // A nested type comes last and documents a property of the same name.
        var fixedWithNestedType = await AnalyzerRunner.FixAsync<DomainModelsPropertyInitializerAnalyzer, DomainModelPropertyInitializerCodeFix>(Model("""
                    private Book(string title) { Title = title; }
                    /// <summary>Название.</summary>
                    public string Title { get; private set; }
                    public class Page
                    {
                        /// <summary>Заголовок.</summary>
                        public string Title { get; set; }
                    }
            """), "NORRADOR07004");

        // Both private-setter properties are reported, in declaration order.
        Assert.Equal(new[] { "public string Title { get; private set; }", "public List<Tag> Tags { get; private set; }" }, flagged);
        Assert.Empty(await AnalyzerRunner.DiagnosticsAsync<DomainModelsPropertyInitializerAnalyzer>(harmless));
        Assert.Contains("public void SetTitle(string title) => Title = title;", fixedSource);
        // The text between the Tags property and SetTitle must contain a summary. This shows the
        // generated method is documented and placed after the last property.
        Assert.Contains("/// <summary>", fixedSource.Split("public void SetTitle")[0].Split("List<Tag> Tags")[1]);
        Assert.Contains("public void AddTag(Tag tag) => Tags.Add(tag);", fixedList);
        // Page's Title must still be followed directly by Page's closing brace, so nothing was
        // inserted into the nested type. The param text must come from the outer Title's summary,
        // not from Page's.
        Assert.Contains("public string Title { get; set; }\n        }", fixedWithNestedType);
        Assert.Contains("<param name=\"title\">Название.</param>", fixedWithNestedType);
    }

    [Fact]
    public async Task SetterThatIsNotPrivate_BecomesPrivate()
    {
        // Author has a public setter and is the only target. Title already has a private setter.
        var source = Model("""
                    private Book(string title) { Title = title; }
                    public string Title { get; private set; }
                    public string Author { get; set; }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<DomainModelsPropertyAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<DomainModelsPropertyAnalyzer, DomainModelPropertyCodeFix>(source, "NORRADOR07006");

        // This rule reports at Error severity, and the fix only adds private to the setter.
        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Error, Assert.Single(diagnostics).Severity);
        Assert.Contains("public string Author { get; private set; }", fixedSource);
    }
}
