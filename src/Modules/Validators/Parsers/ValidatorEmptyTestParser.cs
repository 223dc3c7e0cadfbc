/*
 * Picks out a field or property whose type has a validator base, where nothing in the enclosing
 * class invokes TestValidate on that member. GetNodes yields no nodes, so only IsDesiredNode is
 * used. It checks the syntax kind, then resolves the symbol and base validator, then finds the
 * parent class, then scans for the invocation. Each failed step returns false.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Validators.Parsers;

public class ValidatorEmptyTestParser : ISyntaxNodesParser
{
    public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
        Enumerable.Empty<SyntaxNode>();

    public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        if (node is not FieldDeclarationSyntax and not PropertyDeclarationSyntax)
        {
            return false;
        }

        // Fields are resolved through their first declarator, as only declarators yield a declared
        // symbol.
        var symbol = semanticModel.GetDeclaredSymbol(GetVariable(node), cancellationToken);
        var bentityType = symbol?.GetSymbolType();
        var baseValidator = bentityType?.GetBaseValidator();
        if (baseValidator == null)
        {
            return false;
        }

        var parentSyntax = node.FindFirstParent<ClassDeclarationSyntax>();
        if (parentSyntax == null)
        {
            return false;
        }

        // A member that already has a TestValidate call anywhere in the class is treated as tested
        // and is not reported.
        if (HasTestValidateInvocation(parentSyntax, symbol!.Name))
        {
            return false;
        }

        return true;
    }

    private static bool HasTestValidateInvocation(SyntaxNode classDeclaration, string memberName)
    {
        // Searches every invocation in the class, nested ones included, using an ordinal,
        // case-sensitive match on the invoked member's name together with a TestValidate method
        // check.
        return classDeclaration.DescendantNodes()
            .OfType<InvocationExpressionSyntax>()
            .Any(x => x.GetInvocationIdentifierName().Equals(memberName, StringComparison.Ordinal) &&
                      x.IsInvokeMethod("TestValidate"));
    }

    private static SyntaxNode GetVariable(SyntaxNode node)
    {
        return node is FieldDeclarationSyntax fieldDeclaration ? fieldDeclaration.Declaration.Variables.FirstOrDefault()! : node;
    }
}
