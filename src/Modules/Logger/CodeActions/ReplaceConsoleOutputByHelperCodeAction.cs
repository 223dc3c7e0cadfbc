/*
 * Replaces console output in test code with a call on an injected xUnit ITestOutputHelper. The
 * overridden properties give the service-injection base the field type to search for, the type to
 * inject, the namespace to import and the field name _output.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Utils;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions;

public class ReplaceConsoleOutputByHelperCodeAction(Document document, InvocationExpressionSyntax node, string title)
    : AbstractServiceInjectionCodeAction<InvocationExpressionSyntax>(document, node, title)
{
    private const string MethodName = "WriteLine";

    protected override string SearchingFieldTypeName => "ITestOutputHelper";

    protected override string InjectingTypeName => SearchingFieldTypeName;

    protected override string AdditionalNamespace => "Xunit.Abstractions";

    protected override string SummaryText => "Логгер";

    protected override string FieldName => "_output";

    /// <summary>
    /// Example: with instance name _output, Console.Write(a) becomes _output.WriteLine(a), because
    /// the method name is fixed and the original argument list is reused.
    /// </summary>
    protected override SyntaxNode GetChangedNode(string instanceName) =>
        SyntaxFactoryHelper.CreateSimpleInvocation(IdentifierName(instanceName), MethodName)
            .WithArgumentList(Node.ArgumentList);
}
