using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Text;

namespace Norrador.Core.Analyzers.Tests;

/// <summary>
/// Compiles a snippet, runs one analyzer on it the way the compiler does, and applies a code fix
/// the way an IDE or dotnet format does.
/// </summary>
public static class AnalyzerRunner
{
    private const string OptionsFileName = "Norrador.Analyzers.json";

    // Only the runtime's own assemblies: the test host's xunit must not make every snippet a
    // test project.
    private static readonly MetadataReference[] References =
        ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!)
        .Split(Path.PathSeparator)
        .Where(path => Path.GetDirectoryName(path) == Path.GetDirectoryName(typeof(object).Assembly.Location))
        .Select(path => (MetadataReference)MetadataReference.CreateFromFile(path))
        .ToArray();

    private static readonly CSharpParseOptions ParseOptions =
        new(LanguageVersion.CSharp12, DocumentationMode.Parse);

    public static Task<Diagnostic[]> DiagnosticsAsync<TAnalyzer>(string source, string? options = null,
        string? otherFile = null)
        where TAnalyzer : DiagnosticAnalyzer, new() =>
        DiagnosticsAsync(new TAnalyzer(), source, options, otherFile);

    /// <summary>
    /// Runs the given analyzer instance, so one instance can see several compilations; the
    /// optional other file is a second document of the same project.
    /// </summary>
    public static async Task<Diagnostic[]> DiagnosticsAsync(DiagnosticAnalyzer analyzer, string source,
        string? options = null, string? otherFile = null)
    {
        var (workspace, document) = CreateDocument(source, otherFile);
        using (workspace)
            return await DiagnosticsAsync(analyzer, document, options);
    }

    /// <summary>
    /// The trimmed source line each diagnostic of the analyzer starts on.
    /// </summary>
    public static async Task<string[]> FlaggedLinesAsync<TAnalyzer>(string source, string? options = null)
        where TAnalyzer : DiagnosticAnalyzer, new() =>
        (await DiagnosticsAsync<TAnalyzer>(source, options))
        .Select(x => x.Location.SourceTree!.GetText().Lines[x.Location.GetLineSpan().StartLinePosition.Line]
            .ToString().Trim())
        .ToArray();

    /// <summary>
    /// Applies the code action with the given index that the fix registers for the first diagnostic
    /// with the given id, and returns the document's new text, followed by the other file's.
    /// </summary>
    public static async Task<string> FixAsync<TAnalyzer, TCodeFix>(string source, string diagnosticId,
        int actionIndex = 0, string? options = null, string? otherFile = null)
        where TAnalyzer : DiagnosticAnalyzer, new()
        where TCodeFix : CodeFixProvider
    {
        var (workspace, document) = CreateDocument(source, otherFile);
        using (workspace)
        {
            var diagnostic = (await DiagnosticsAsync(new TAnalyzer(), document, options))
                .First(x => x.Id == diagnosticId);
            var codeFix = (CodeFixProvider)Activator.CreateInstance(typeof(TCodeFix))!;
            var actions = new List<CodeAction>();
            var context = new CodeFixContext(document, diagnostic, (action, _) => actions.Add(action),
                CancellationToken.None);
            await codeFix.RegisterCodeFixesAsync(context);

            var operations = await actions[actionIndex].GetOperationsAsync(CancellationToken.None);
            var solution = operations.OfType<ApplyChangesOperation>().Single().ChangedSolution;
            var texts = await Task.WhenAll(solution.GetProject(document.Project.Id)!.Documents
                .Select(x => x.GetTextAsync()));
            return string.Join("\n", texts.Select(x => x.ToString())).Replace("\r\n", "\n");
        }
    }

    private static async Task<Diagnostic[]> DiagnosticsAsync(DiagnosticAnalyzer analyzer, Document document,
        string? options)
    {
        var compilation = (await document.Project.GetCompilationAsync())!;
        var additionalFiles = options is null
            ? ImmutableArray<AdditionalText>.Empty
            : ImmutableArray.Create<AdditionalText>(new OptionsText(options));
        var diagnostics = await compilation
            .WithAnalyzers(ImmutableArray.Create(analyzer), new AnalyzerOptions(additionalFiles))
            .GetAnalyzerDiagnosticsAsync();
        var failures = diagnostics.Where(x => x.Id == "AD0001").ToArray();
        Assert.Empty(failures);
        return diagnostics.OrderBy(x => x.Location.SourceSpan.Start).ToArray();
    }

    private static (AdhocWorkspace, Document) CreateDocument(string source, string? otherFile = null)
    {
        var workspace = new AdhocWorkspace();
        // Options are stored per assembly name for the whole process, so every snippet gets its own.
        var assemblyName = "Snippet" + Guid.NewGuid().ToString("N");
        var project = workspace.AddProject(ProjectInfo.Create(ProjectId.CreateNewId(), VersionStamp.Default,
            assemblyName, assemblyName, LanguageNames.CSharp,
            compilationOptions: new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary),
            parseOptions: ParseOptions, metadataReferences: References));
        var document = workspace.AddDocument(project.Id, "Snippet.cs", SourceText.From(source));
        if (otherFile is not null)
            document = workspace.AddDocument(project.Id, "Other.cs", SourceText.From(otherFile)).Project
                .GetDocument(document.Id)!;
        return (workspace, document);
    }

    private sealed class OptionsText(string text) : AdditionalText
    {
        public override string Path => "/snippet/" + OptionsFileName;

        public override SourceText GetText(CancellationToken cancellationToken = default) => SourceText.From(text);
    }
}
