/*
 * Rewrites a logger field, property or parameter declaration to the generic ILogger<T>, where T is
 * the enclosing class name passed in by the caller.
 */
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.CodeActions;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions.NodeModifiers;

public class LoggerDeclarationModifier(string classTypeName) : ISyntaxNodeModifier
{
    private readonly string _genericTypeName = classTypeName;

    public SyntaxNode ChangeNode(SyntaxNode originalNode)
    {
        if (string.IsNullOrEmpty(_genericTypeName))
        {
            return null;
        }

        // For example, a class name App.Worker gives the type text ILogger<App.Worker>.
        var typeName = $"ILogger<{_genericTypeName}>";

        return originalNode.ChangeDeclarationType(typeName);
    }
}
