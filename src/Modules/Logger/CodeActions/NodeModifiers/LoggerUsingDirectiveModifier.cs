/*
 * Returns using Microsoft.Extensions.Logging; whatever node it is given.
 * ChangeLoggerInterfaceCodeAction applies it to using directive nodes.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions.NodeModifiers;

public class LoggerUsingDirectiveModifier : ISyntaxNodeModifier
{
    private const string MicrosoftLoggingNamespace = "Microsoft.Extensions.Logging";

    public SyntaxNode ChangeNode(SyntaxNode originalNode) => UsingDirective(ParseName(MicrosoftLoggingNamespace));
}
