/*
 * Tests the controller analyzers and fixes on snippets built by Controller. Stubs declares minimal
 * ASP.NET Core types in the snippet itself, because AnalyzerRunner references only runtime
 * assemblies. Each test writes endpoints that must be reported beside ones that must not, and
 * checks the diagnostics or the fixed text for the first diagnostic of an id.
 */
using Norrador.Core.Analyzers.Modules.Controllers.Analyzers;
using Norrador.Core.Analyzers.Modules.Controllers.CodeFixes;

namespace Norrador.Core.Analyzers.Tests;

public class ControllersTests
{
    /// <summary>
    /// Only the members the analyzers look at are declared: the controller base class, the
    /// request's abort token, and the verb and authorization attributes.
    /// </summary>
    private const string Stubs = """

        namespace Microsoft.AspNetCore.Http { public class HttpContext { public System.Threading.CancellationToken RequestAborted { get; } } }

        namespace Microsoft.AspNetCore.Mvc
        {
            public abstract class ControllerBase { public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; } }
            public class HttpGetAttribute : System.Attribute { }
        }

        namespace Microsoft.AspNetCore.Authorization
        {
            public class AuthorizeAttribute : System.Attribute { }
            public class AllowAnonymousAttribute : System.Attribute { }
        }
        """;

    /// <summary>
    /// The double-dollar raw string lets the snippet keep single braces while the attributes
    /// argument is placed just above the controller class. The members and the closing braces come
    /// next, and the stub namespaces follow as further top-level declarations.
    /// </summary>
    private static string Controller(string members, string attributes = "") => $$"""
        using System.Threading.Tasks;
        using Microsoft.AspNetCore.Mvc;

        namespace App
        {
            public class Svc { public int A() => 1; public int B() => 2; }

            {{attributes}}
            public class UsersController : ControllerBase
            {
                private readonly Svc _s = new Svc();

        """ + members + "\n    }\n}\n" + Stubs;

    [Fact]
    public async Task MethodWithoutVerb_GetsOneDiagnosticPerVerb_AndTheChosenAttribute()
    {
        // List has no verb attribute and should get all four verb diagnostics, while X, which
        // already has HttpGet, gets none.
        var source = Controller("""
                    public int List() => 1;
                    [HttpGet] public int X() => 1;
            """);

        var diagnostics = await AnalyzerRunner.DiagnosticsAsync<ControllerEndpointsAttributesAnalyzer>(source);
        // Each id carries its own attribute; the NORRADOR06003 fix writes HttpPut.
        var fixedSource = await AnalyzerRunner.FixAsync<ControllerEndpointsAttributesAnalyzer, ControllerEndpointsAttributesCodeFix>(source, "NORRADOR06003");
        // The controller's own base controller is declared in another file.
        var derived = await AnalyzerRunner.DiagnosticsAsync<ControllerEndpointsAttributesAnalyzer>(
            "namespace App { public class OrdersController : AppController { public int List() => 1; } }",
            otherFile: "namespace App { public abstract class AppController : Microsoft.AspNetCore.Mvc.ControllerBase { } }" + Stubs);

        // Ids are sorted before comparing, because all four share one location.
        Assert.Equal(new[] { "NORRADOR06001", "NORRADOR06002", "NORRADOR06003", "NORRADOR06004" },
            diagnostics.Select(x => x.Id).Order());
        Assert.All(diagnostics, x => Assert.Equal(Microsoft.CodeAnalysis.DiagnosticSeverity.Error, x.Severity));
        Assert.Contains("[HttpPut]", fixedSource);
        // The base controller sits in another document, so the analyzer has to resolve
        // ControllerBase through a type declared elsewhere in the project.
        Assert.Equal(4, derived.Length);
    }

    [Fact]
    public async Task RequestAborted_IsReplacedByATokenParameter()
    {
        // The closing brace ends the controller, and Controller's tail then closes NotController.
        // NotController reads RequestAborted from an HttpContext property of its own but does not
        // derive from ControllerBase, so it should not be reported.
        var source = Controller("""
                    [HttpGet] public async Task<int> Wait() { await Task.Delay(1, HttpContext.RequestAborted); return 1; }
                }

                public class NotController
                {
                    public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; }
                    public async Task Wait() { await Task.Delay(1, HttpContext.RequestAborted); }
            """);

        var flagged = await AnalyzerRunner.DiagnosticsAsync<RequestAbortedExpressionAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<RequestAbortedExpressionAnalyzer, RequestAbortedExpressionCodeFix>(source, "NORRADOR06005");

        Assert.Single(flagged);
        // The fix adds a token parameter and puts it in place of the expression in the same
        // method.
        Assert.Contains("public async Task<int> Wait(CancellationToken token) { await Task.Delay(1, token); return 1; }", fixedSource);
    }

    [Fact]
    public async Task MethodWithSeveralCalls_IsReported()
    {
        var flagged = await AnalyzerRunner.DiagnosticsAsync<ControllerServicesAnalyzer>(Controller("""
                    [HttpGet] public int Two() { var a = _s.A(); return a + _s.B(); }
                    [HttpGet] public int One() => _s.A();
            """));

        // Only the endpoint that calls the service twice is reported.
        Assert.Single(flagged);
    }

    [Fact]
    public async Task MethodWithoutAuthorization_GetsAnAuthorizationAttribute()
    {
        var source = Controller("""
                    [HttpGet] public int Open() => 1;
                    [HttpGet] [Microsoft.AspNetCore.Authorization.Authorize] public int X() => 1;
                    public static int Helper() => 1;
            """);

        // Open has a verb and no authorization attribute, so it is reported. X already carries
        // Authorize, and the static Helper has no verb.
        var flagged = await AnalyzerRunner.FlaggedLinesAsync<AuthorizeAnnotationsExistAnalyzer>(source);
        var fixedSource = await AnalyzerRunner.FixAsync<AuthorizeAnnotationsExistAnalyzer, AuthorizeAnnotationsExistCodeFix>(source, "NORRADOR06007");

        Assert.Equal(new[] { "[HttpGet] public int Open() => 1;" }, flagged);
        // The attribute is inserted with no space after HttpGet, and the fix adds the namespace's
        // using directive.
        Assert.Contains("[HttpGet][Authorize] public int Open() => 1;", fixedSource);
        Assert.Contains("using Microsoft.AspNetCore.Authorization;", fixedSource);
    }

    [Fact]
    public async Task ClassAuthorization_IsRemovedWhenEveryMethodHasItsOwn()
    {
        // The using lets the short attribute names bind. The class carries Authorize, while its
        // only endpoint carries AllowAnonymous.
        var covered = "using Microsoft.AspNetCore.Authorization;\n" + Controller("""
                    [HttpGet] [AllowAnonymous] public int X() => 1;
            """, "[Authorize]");
        // Adding Y, an endpoint without an attribute of its own, means the class attribute still
        // applies to something, so nothing should be reported.
        var uncovered = covered.Replace("public int X() => 1;", "public int X() => 1;\n        [HttpGet] public int Y() => 1;");

        var flagged = await AnalyzerRunner.DiagnosticsAsync<ControllerAuthorizeAnnotationsDeniedAnalyzer>(covered);
        var harmless = await AnalyzerRunner.DiagnosticsAsync<ControllerAuthorizeAnnotationsDeniedAnalyzer>(uncovered);
        var fixedSource = await AnalyzerRunner.FixAsync<ControllerAuthorizeAnnotationsDeniedAnalyzer, ControllerAuthorizeAnnotationsDeniedCodeFix>(covered, "NORRADOR06008");

        Assert.Single(flagged);
        Assert.Empty(harmless);
        Assert.DoesNotContain("[Authorize]", fixedSource);
    }
}
