/*
 * Finds invocations in the class that pass an argument matching the member's name and resolves
 * each one to its method symbol. Every such method must satisfy MethodCallPassArgumentType for the
 * base type name. With no member symbol, or with no matching invocations, the check passes.
 */
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class InvocationsArgumentsCondition : AbstractCondition
    {
        private readonly string _baseTypeName;
        private readonly SyntaxNode _classDeclaration;
        private readonly ISymbol? _fieldSymbol;

        public InvocationsArgumentsCondition(
            SyntaxNode classDeclaration,
            ISymbol? fieldSymbol,
            string baseTypeName,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken)
        {
            _classDeclaration = classDeclaration;
            _fieldSymbol = fieldSymbol;
            _baseTypeName = baseTypeName;
        }

        public override bool Check()
        {
            if (_fieldSymbol == null)
                return true;

            // The syntactic name filter runs before any semantic lookup, so only the calls
            // GetArgumentByName matches get resolved.
            var invocations = _classDeclaration.DescendantNodes().OfType<InvocationExpressionSyntax>()
                .Where(x => x.GetArgumentByName(_fieldSymbol.Name) != null)
                .Select(x => Model.GetSymbolInfo(x, Token).Symbol)
                .Cast<IMethodSymbol>()
                .ToList();

            return invocations.All(x => x.MethodCallPassArgumentType(_baseTypeName));
        }
    }
}
