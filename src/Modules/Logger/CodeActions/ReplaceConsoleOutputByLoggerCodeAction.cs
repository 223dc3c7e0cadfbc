/*
 * Replaces console output in production code with a call on an injected Microsoft ILogger. The
 * caller picks the logging method name. The overridden properties tell the service-injection base
 * to look for an ILogger field, inject a generic logger as _logger, and import
 * Microsoft.Extensions.Logging.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions;

public class ReplaceConsoleOutputByLoggerCodeAction : AbstractServiceInjectionCodeAction<InvocationExpressionSyntax>
{
    private readonly string _methodName;

    public ReplaceConsoleOutputByLoggerCodeAction(Document document, InvocationExpressionSyntax node, string methodName,
        string title)
        : base(document, node, title)
    {
        _methodName = methodName;
    }

    protected override string SearchingFieldTypeName => "ILogger";

    /// <summary>
    /// Uses the simple name of the nearest enclosing type declaration, so a call inside class
    /// Worker gives ILogger&lt;Worker&gt;.
    /// </summary>
    protected override string InjectingTypeName => $"ILogger<{Node.FindFirstParent<BaseTypeDeclarationSyntax>()?.Identifier.ValueText}>";

    protected override string AdditionalNamespace => "Microsoft.Extensions.Logging";

    protected override string SummaryText => "Логгер";

    protected override string FieldName => "_logger";

    /// <summary>
    /// Example: with method name LogInformation and instance _logger, Console.WriteLine(x) becomes
    /// _logger.LogInformation(x), keeping the original argument list.
    /// </summary>
    protected override SyntaxNode GetChangedNode(string instanceName) =>
        SyntaxFactoryHelper.CreateSimpleInvocation(IdentifierName(instanceName), _methodName)
            .WithArgumentList(Node.ArgumentList);
}
