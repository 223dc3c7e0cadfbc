/*
 * Checks the data-access analyzers and their code fixes end to end. Each test builds a compilable
 * source by putting member text inside a fixed using block and namespace App, then appends minimal
 * declarations of the Entity Framework Core, Nest, caching and Norrador types that the analyzers
 * match on. AnalyzerRunner is called twice: once to collect diagnostics and once to apply the fix
 * registered for one diagnostic id. Most tests put a case that should be flagged next to one that
 * should not, so a single diagnostic shows the analyzer tells them apart. The fixed source is
 * checked as text only, so it may name types that the appended declarations never define.
 */
using Norrador.Core.Analyzers.Modules.AsNoTracking.Analyzers;
using Norrador.Core.Analyzers.Modules.AsNoTracking.CodeFixes;
using Norrador.Core.Analyzers.Modules.Database.Analyzers;
using Norrador.Core.Analyzers.Modules.Database.CodeFixes;
using Norrador.Core.Analyzers.Modules.Elastic.Analyzers;
using Norrador.Core.Analyzers.Modules.Elastic.CodeFixes;
using Norrador.Core.Analyzers.Modules.Types.Analyzers;
using Norrador.Core.Analyzers.Modules.Types.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class DataAccessTests
{
    /// <summary>
    /// Declarations appended after the test code. They give each call in the snippets a symbol to
    /// bind to, such as CreateDbContext with and without an args array, Include and AsNoTracking as
    /// extension methods, and SearchDescriptor.Index and Size. Their bodies return their input or
    /// value unchanged so that the source compiles.
    /// </summary>
    private const string Stubs = """

        namespace Microsoft.EntityFrameworkCore
        {
            public class DbContext { }
            public interface IDbContextFactory<T> where T : DbContext { T CreateDbContext(); }
            public static class EntityFrameworkQueryableExtensions
            {
                public static IQueryable<T> Include<T, P>(this IQueryable<T> q, Expression<Func<T, P>> p) => q;
                public static IQueryable<T> AsNoTracking<T>(this IQueryable<T> q) => q;
            }
        }

        namespace Microsoft.EntityFrameworkCore.Design
        {
            public interface IDesignTimeDbContextFactory<T> where T : Microsoft.EntityFrameworkCore.DbContext { T CreateDbContext(string[] args); }
        }

        namespace Nest
        {
            public class SearchDescriptor<T> { public SearchDescriptor<T> Index(string i) => this; public SearchDescriptor<T> Size(int s) => this; }
            public interface IElasticClient
            {
                Task<object> SearchAsync<T>(Func<SearchDescriptor<T>, SearchDescriptor<T>> s, CancellationToken ct);
                Task<object> SearchAllWithScrollAsync<T>(string index, string query, string sort, int size, int scroll, CancellationToken ct);
                Task<object> CountAsync(CancellationToken ct);
            }
        }

        namespace Norrador.Core.DataModels.BaseModels { public interface IEntityId<T> { T Id { get; } } }
        namespace Norrador.Core.MemoryCache { public interface INorradorMemoryCache { } }
        namespace Microsoft.Extensions.Caching.Memory
        {
            public interface IMemoryCache { }
            public static class CacheExtensions { public static T Set<T>(this IMemoryCache c, object key, T value) => value; }
        }
        """;

    /// <summary>
    /// Wraps the members in namespace App after the usings, and the appended "\n}\n" closes the
    /// namespace before Stubs. The usings at the top also apply to the stub namespaces later in the
    /// same text, which is why Stubs can use IQueryable, Expression, Func and Task unqualified.
    /// </summary>
    private static string Code(string members) => """
        using System;
        using System.Linq;
        using System.Linq.Expressions;
        using System.Threading;
        using System.Threading.Tasks;
        using Microsoft.EntityFrameworkCore;
        using Microsoft.EntityFrameworkCore.Design;
        using Microsoft.Extensions.Caching.Memory;
        using Nest;
        using Norrador.Core.DataModels.BaseModels;

        namespace App
        {

        """ + members + "\n}\n" + Stubs;

    [Fact]
    public async Task DesignTimeFactory_BecomesDbContextFactory()
    {
        // Repo is the class to flag. Good already takes IDbContextFactory, so the single expected
        // diagnostic shows it is not flagged.
        var source = Code("""
                public class AppDb : DbContext { }

                public class Repo
                {
                    private readonly IDesignTimeDbContextFactory<AppDb> _f;
                    public Repo(IDesignTimeDbContextFactory<AppDb> f) { _f = f; }
                    public AppDb Get() => _f.CreateDbContext(new string[0]);
                }

                public class Good { public Good(IDbContextFactory<AppDb> f) { } }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<DesignTimeDbContextFactoryAnalyzer>(source);
        // The fix for NORRADOR02002 must rewrite three places: the field type, the constructor
        // parameter, and the CreateDbContext call. The call loses its string array because the
        // IDbContextFactory overload takes no arguments.
        var fixedSource = await AnalyzerRunner.FixAsync<DesignTimeDbContextFactoryAnalyzer, DesignTimeDbContextFactoryCodeFix>(source, "NORRADOR02002");

        Assert.Single(flagged);
        Assert.Contains("private readonly IDbContextFactory<AppDb> _f;", fixedSource);
        Assert.Contains("public Repo(IDbContextFactory<AppDb> f)", fixedSource);
        Assert.Contains("public AppDb Get() => _f.CreateDbContext();", fixedSource);
    }

    [Fact]
    public async Task AsNoTrackingAfterInclude_BecomesIdentityResolution()
    {
        // L calls AsNoTracking after Include and H calls it without Include. Only L should produce
        // a diagnostic, and it must be at Info severity.
        var source = Code("""
                public class User { public string Name { get; set; } }
                public class AppDb : DbContext { public IQueryable<User> Users { get; } }

                public class Repo
                {
                    private readonly AppDb _db = new AppDb();
                    public object L() => _db.Users.Include(x => x.Name).AsNoTracking().Where(x => x.Name != null).ToList();
                    public object H() => _db.Users.AsNoTracking().ToList();
                }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<AsNoTrackingAnalyzer>(source);
        // The fix replaces the method name inside the chain and leaves the following Where call
        // attached.
        var fixedSource = await AnalyzerRunner.FixAsync<AsNoTrackingAnalyzer, ChangeAsNoTrackingInvocationCodeFix>(source, "NORRADOR02003");

        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, Assert.Single(diagnostics).Severity);
        Assert.Contains("_db.Users.Include(x => x.Name).AsNoTrackingWithIdentityResolution().Where(", fixedSource);
    }

    /// <summary>
    /// Builds a Search class with an IElasticClient field and an async Go method, and places the
    /// given statements in its body. "\n        }\n    }" closes the method and the class, and Code
    /// then closes the namespace.
    /// </summary>
    private static string Search(string statements) => Code("""
                public class Doc { }

                public class Search
                {
                    private readonly IElasticClient _client;
                    public async Task Go(CancellationToken ct)
                    {
            """ + statements + "\n        }\n    }");

    [Fact]
    public async Task SearchWithoutSize_GetsSizeAndTake()
    {
        // The first search sets no Size and is the one flagged. The second already calls Size(10)
        // and must be left alone.
        var source = Search("""
                        await _client.SearchAsync<Doc>(s => s.Index("docs"), ct);
                        await _client.SearchAsync<Doc>(s => s.Index("docs").Size(10), ct);
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<SearchDescriptorAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<SearchDescriptorAnalyzer, SearchDescriptorExpressionCodeFix>(source, "NORRADOR09001");

        Assert.Single(flagged);
        Assert.Contains("await _client.SearchAsync<Doc>(s => s.Index(\"docs\").Size(TODO).Take(TODO), ct);", fixedSource);
    }

    [Fact]
    public async Task SearchAllWithScroll_BecomesPointInTimeSearch()
    {
        // Only the scroll call is a target. CountAsync on the same client must not raise a
        // diagnostic.
        var source = Search("""
                        await _client.SearchAllWithScrollAsync<Doc>("docs", "q", "sort", 1000, 500, ct);
                        await _client.CountAsync(ct);
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<SearchAllWithScrollAnalyzer>(source);
        // The fix turns one call into a request variable plus a call that takes that request. It
        // also adds the using for the request type's namespace.
        var fixedSource = await AnalyzerRunner.FixAsync<SearchAllWithScrollAnalyzer, SearchAllWithScrollCodeFix>(source, "NORRADOR09002");

        Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Info, Assert.Single(diagnostics).Severity);
        Assert.Contains("var request = new SearchPointInTimeRequest(", fixedSource);
        Assert.Contains("await _client.SearchAllWithPointInTimeAsync<Doc>(request, ct);", fixedSource);
        Assert.Contains("using Norrador.Core.Elastic.Models.Requests;", fixedSource);
    }

    [Fact]
    public async Task EntityWithAuditProperties_GetsTheirInterface()
    {
        // The Order classes differ only in their audit properties: CreateDate alone, CreateDate
        // with CreateUserId, UpdateDate alone, and UpdateDate with UpdateUserId. Plain has just
        // Id.
        var source = Code("""
                public class Order : IEntityId<int> { public int Id { get; set; } public DateTime CreateDate { get; set; } }
                public class Order2 : IEntityId<int> { public int Id { get; set; } public DateTime CreateDate { get; set; } public int CreateUserId { get; set; } }
                public class Order3 : IEntityId<int> { public int Id { get; set; } public DateTime UpdateDate { get; set; } }
                public class Order4 : IEntityId<int> { public int Id { get; set; } public DateTime UpdateDate { get; set; } public int UpdateUserId { get; set; } }
                public class Plain : IEntityId<int> { public int Id { get; set; } }
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<EntityIdImplementationAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<EntityIdImplementationAnalyzer, EntityIdImplementationCodeFix>(source, "NORRADOR15002");

        // Five classes yield four ids, so Plain gets none. Assert.Equal compares sequences, so the
        // order of the ids matters too. Fixing NORRADOR15002 adds ICreateDate to Order, which ties
        // that id to the CreateDate-only case.
        Assert.Equal(new[] { "NORRADOR15002", "NORRADOR15001", "NORRADOR15004", "NORRADOR15003" }, diagnostics.Select(x => x.Id));
        Assert.Contains("public class Order : IEntityId<int>, ICreateDate {", fixedSource);
    }

    [Fact]
    public async Task MemoryCacheParameter_BecomesNorradorMemoryCache()
    {
        // Cached uses IMemoryCache as a field, as a constructor parameter and in a Set call, and
        // each of these should be rewritten. NorradorMemoryCache also takes IMemoryCache, but the
        // single expected diagnostic shows it is not flagged.
        var source = Code("""
                public class Cached
                {
                    private readonly IMemoryCache _cache;
                    public Cached(IMemoryCache cache) { _cache = cache; }
                    public void Put() { _cache.Set("k", 1); }
                }

                public class NorradorMemoryCache { public NorradorMemoryCache(IMemoryCache cache) { } }
            """);

        // The field is declared in the other part of a partial class, in another file.
        var partialSource = source.Replace("public class Cached", "public partial class Cached")
            .Replace("        private readonly IMemoryCache _cache;\n", "");
        // The Replace above only removes the field if the line appears with exactly eight spaces
        // and a \n ending. That is the indentation left once the raw literal's closing-quote
        // indentation is stripped. This part declares the field with a fully qualified type name.
        const string otherPart = """
            namespace App
            {
                public partial class Cached { private readonly Microsoft.Extensions.Caching.Memory.IMemoryCache _cache; }
            }
            """;

        var flagged = await AnalyzerRunner.DiagnosticsAsync<MemoryCacheAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<MemoryCacheAnalyzer, MemoryCacheCodeFix>(source, "NORRADOR15005");
        // The otherFile run checks that the fix follows the field into another document. The
        // expected text shows the qualified name replaced by the short INorradorMemoryCache.
        var fixedParts = await AnalyzerRunner.FixAsync<MemoryCacheAnalyzer, MemoryCacheCodeFix>(partialSource, "NORRADOR15005",
            otherFile: otherPart);

        Assert.Single(flagged);
        Assert.Contains("private readonly INorradorMemoryCache _cache;", fixedSource);
        Assert.Contains("public Cached(INorradorMemoryCache cache)", fixedSource);
        Assert.Contains("_cache.Set(\"k\", 1, TODO);", fixedSource);
        Assert.Contains("using Norrador.Core.MemoryCache;", fixedSource);
        Assert.Contains("public partial class Cached { private readonly INorradorMemoryCache _cache; }", fixedParts);
    }
}
