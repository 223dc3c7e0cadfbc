/*
 * Checks the constructor's : base(...) or : this(...) initializer. When one exists and resolves to
 * a constructor, that target must satisfy MethodCallPassArgumentType for the candidate base type
 * name.
 */
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class ConstructorInitializerCondition : AbstractCondition
    {
        private readonly string _baseTypeName;
        private readonly SyntaxNode _constructor;

        public ConstructorInitializerCondition(
            SyntaxNode constructor,
            string baseTypeName,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken)
        {
            _constructor = constructor;
            _baseTypeName = baseTypeName;
        }

        public override bool Check()
        {
            var initializer = _constructor.FindDown<ConstructorInitializerSyntax>();
            // A constructor without an initializer places no restriction on the candidate.
            if (initializer == null)
                return true;

            var baseConstructor = Model.GetSymbolInfo(initializer, Token).Symbol as IMethodSymbol;

            // An unresolved target, for example from ambiguous overloads, is treated as passing.
            return baseConstructor == null || baseConstructor.MethodCallPassArgumentType(_baseTypeName);
        }
    }
}
