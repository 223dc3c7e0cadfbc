/*
 * Carries the inputs that one candidate check needs, and the parser builds a new instance per
 * candidate. It holds the candidate base type, the enclosing class, the parameter's type, the
 * symbol GetInitializedDeclaration returned (possibly null), the constructor and the parameter.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Models
{
    public class CheckTypeArguments
    {
        public CheckTypeArguments(INamedTypeSymbol baseType,
            SyntaxNode classDeclaration,
            ITypeSymbol typeSymbol,
            ISymbol? declarationSymbol,
            SyntaxNode constructor,
            ParameterSyntax parameter)
        {
            BaseType = baseType;
            ClassDeclaration = classDeclaration;
            TypeSymbol = typeSymbol;
            DeclarationSymbol = declarationSymbol;
            Constructor = constructor;
            Parameter = parameter;
        }

        public INamedTypeSymbol BaseType { get; }
        public SyntaxNode ClassDeclaration { get; }
        public ITypeSymbol TypeSymbol { get; }
        public ISymbol? DeclarationSymbol { get; }
        public SyntaxNode Constructor { get; }
        public ParameterSyntax Parameter { get; }
    }
}
