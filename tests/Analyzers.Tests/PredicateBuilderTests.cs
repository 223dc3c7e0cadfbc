/*
 * Tests two predicate-builder rewrites: And chains with conjunctive lambdas turned into named
 * helper calls, and LINQ filters on an IQueryable moved into a predicate taken from a factory.
 * Builder and Repository wrap a statement or member body in a class, then append the using lines,
 * the builder interfaces and the User entity, so each case compiles alone. FixChainAsync applies
 * the chain code fix for its diagnostic id.
 */
using Norrador.Core.Analyzers.Modules.Linq.Analyzers;
using Norrador.Core.Analyzers.Modules.Linq.CodeFixes;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Analyzers;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class PredicateBuilderTests
{
    /// <summary>
    /// Ends with a blank line so the class appended after it starts on a line of its own.
    /// </summary>
    private const string Usings = """
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using System.Linq.Expressions;
        using Norrador.Core.PredicateBuilder;

        """;

    // Declared after the class under test: the fix looks for an existing factory in the file's
    // first type.
    private const string Stubs = """

        namespace Norrador.Core.PredicateBuilder
        {
            public interface INorradorPredicateBuilder<T>
            {
                INorradorPredicateBuilder<T> And(Expression<Func<T, bool>> p);
                Expression<Func<T, bool>> Build();
            }

            public interface INorradorPredicateBuilderFactory { INorradorPredicateBuilder<T> Create<T>(); }
        }

        public interface IEntityId<TKey> { TKey Id { get; } }

        public class User : IEntityId<int>
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int Age { get; set; }
            public int Kind { get; set; }
            public bool Active { get; set; }
            public List<int> Items { get; set; }
            public List<string> Tags { get; set; }
        }

        """;

    /// <summary>
    /// The $$ prefix makes {{statement}} the only interpolation hole and keeps single braces
    /// literal; name, id, ids and IsOk are what the test statements refer to.
    /// </summary>
    private static string Builder(string statement) => Usings + $$"""
        public class Q
        {
            public object M(INorradorPredicateBuilder<User> builder, string name, int id, List<int> ids)
            {
                {{statement}}
                return null;
            }

            private static bool IsOk(string t) => true;
        }
        """ + Stubs;

    private static Task<string> FixChainAsync(string statement) =>
        AnalyzerRunner.FixAsync<PredicateBuilderAnalyzer, PredicateBuilderCodeFix>(Builder(statement), "NORRADOR02001");

    [Fact]
    public async Task PredicateChain_IsRewrittenToHelperCalls()
    {
        // Four terms become three helper calls in this order: the equality, the bare boolean, and
        // x.Age > 18 with x.Age < 65 merged into ExclusiveBetween(18, 65); the helpers' namespace
        // is imported.
        var fixedSource = await FixChainAsync("var p = builder.And(x => x.Name == name && x.Age > 18 && x.Age < 65 && x.Active);");
        // The two And calls come back as IsNotNullOrWhiteSpace then ContainsIn, the reverse of
        // their input order.
        var fixedContains = await FixChainAsync("var p = builder.And(x => ids.Contains(x.Id)).And(x => !string.IsNullOrWhiteSpace(x.Name));");

        Assert.Contains("var p = builder.BeEqualTo(x => x.Name, name).BeTrueFor(x => x.Active).ExclusiveBetween(x => x.Age, 18, 65);", fixedSource);
        Assert.Contains("using Norrador.Core.PredicateBuilder.Extensions;", fixedSource);
        Assert.Contains("var p = builder.IsNotNullOrWhiteSpace(x => x.Name).ContainsIn(x => x.Id, ids);", fixedContains);
    }

    /// <summary>
    /// An OR condition has no helper form, and a chain made only of helpers has nothing left to
    /// rewrite, so neither raises a diagnostic.
    /// </summary>
    [Theory]
    [InlineData("var p = builder.And(x => x.Id == id || x.Age == 3);")]
    [InlineData("var p = builder.BeEqualTo(x => x.Name, name);")]
    public async Task ChainsWithoutHelpers_AreNotReported(string statement)
    {
        Assert.Empty(await AnalyzerRunner.DiagnosticsAsync<PredicateBuilderAnalyzer>(Builder(statement)));
    }

    [Fact]
    public async Task TwoComparisonsOfOneKind_AreRewrittenSeparately()
    {
        // Two lower bounds on one member are not merged into a range; each stays its own
        // GreaterThan.
        var fixedSource = await FixChainAsync("var p = builder.And(x => x.Age > 1 && x.Age > 5);");

        Assert.Contains("var p = builder.GreaterThan(x => x.Age, 1).GreaterThan(x => x.Age, 5);", fixedSource);
    }

    [Fact]
    public async Task ComparisonWithoutHelper_IsKeptAsAnd()
    {
        // Equality on Id, which User exposes through IEntityId<int>, becomes WithIdentifier after
        // the kept And, while the Count() comparison stays a plain lambda.
        var fixedSource = await FixChainAsync("var p = builder.And(x => x.Id == id && x.Items.Count() > 0);");

        Assert.Contains("var p = builder.And(x => x.Items.Count() > 0).WithIdentifier(id);", fixedSource);
    }

    [Fact]
    public async Task CallWithoutReceiverInsideTheLambda_IsKeptAsAnd()
    {
        // IsOk is called without a receiver, so that clause stays an And while the Kind equality
        // still becomes BeEqualTo.
        var fixedSource = await FixChainAsync("var p = builder.And(x => x.Kind == 1 && x.Tags.Any(t => IsOk(t)));");

        Assert.Contains("BeEqualTo(x => x.Kind, 1)", fixedSource);
        Assert.Contains(".And(x => x.Tags.Any(t => IsOk(t)))", fixedSource);
    }

    /// <summary>
    /// _users is an IQueryable and _list an in-memory List, which lets the LINQ cases check that
    /// only queryable sources are reported.
    /// </summary>
    private static string Repository(string body) => Usings + $$"""
        public class Repo
        {
            private readonly IQueryable<User> _users;
            private readonly List<User> _list;
            {{body}}
        }
        """ + Stubs;

    [Fact]
    public async Task QueryableFilter_TakesAPredicateFromTheFactory()
    {
        // Only the IQueryable call should be flagged; the code fix reuses the existing _factory
        // field, hoists a predicate variable and passes predicate.Build() as the filter.
        var source = Repository("""
            private readonly INorradorPredicateBuilderFactory _factory;

            public User Find(int id)
            {
                var u = _users.FirstOrDefault(x => x.Id == id);
                var any = _list.Any(x => x.Age > 3);
                return u;
            }
            """);

        var flagged = await AnalyzerRunner.FlaggedLinesAsync<LinqExpressionsPredicateAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<LinqExpressionsPredicateAnalyzer, LinqExpressionsPredicateCodeFix>(source, "NORRADOR17002");

        Assert.Equal(new[] { "var u = _users.FirstOrDefault(x => x.Id == id);" }, flagged);
        Assert.Contains("var predicate = _factory.Create<User>().And(x => x.Id == id);", fixedSource);
        Assert.Contains("var u = _users.FirstOrDefault(predicate.Build());", fixedSource);
    }

    [Fact]
    public async Task NestedQueryableFilter_IsRewrittenInItsBlock_AndTheFactoryInjected()
    {
        // No factory field exists here, so the code fix has to add one named _predicateFactory;
        // the nested Cache class checks that other members are left intact.
        var source = Repository("""
            private class Cache { public void Reset() { } }

            public int Count(int id)
            {
                if (id > 0)
                {
                    return _users.Count(x => x.Id == id) + _users.Where(x => x.Age > id).Count();
                }

                return 0;
            }
            """);

        var fixedSource = await AnalyzerRunner.FixAsync<LinqExpressionsPredicateAnalyzer, LinqExpressionsPredicateCodeFix>(source, "NORRADOR17002");

        Assert.Contains("var predicate = _predicateFactory.Create<User>().And(x => x.Age > id);", fixedSource);
        Assert.Contains("_users.Where(predicate.Build()).Count()", fixedSource);
        Assert.Contains("INorradorPredicateBuilderFactory _predicateFactory", fixedSource);
        Assert.Contains("private class Cache { public void Reset() { } }", fixedSource);
    }

    [Fact]
    public async Task ExpressionBodiedQueryableFilter_GetsABlockBody()
    {
        // An expression body has no room for the predicate declaration, so the rewrite is expected
        // to turn it into a block that returns the call.
        var source = Repository("""
            private readonly INorradorPredicateBuilderFactory _factory;
            public User Find(int id) => _users.FirstOrDefault(x => x.Id == id);
            """);

        var fixedSource = await AnalyzerRunner.FixAsync<LinqExpressionsPredicateAnalyzer, LinqExpressionsPredicateCodeFix>(source, "NORRADOR17002");

        // The newline, four spaces and brace check that the new block closes at member
        // indentation.
        Assert.Contains("return _users.FirstOrDefault(predicate.Build());\n    }\n", fixedSource);
    }
}
