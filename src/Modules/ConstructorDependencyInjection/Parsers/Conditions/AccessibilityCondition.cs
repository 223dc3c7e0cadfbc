/*
 * Passes when the member symbol is neither public nor protected, or when there is no symbol. A
 * private or internal field passes, while a public or protected property fails the candidate base
 * type.
 */
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class AccessibilityCondition : AbstractCondition
    {
        private readonly ISymbol? _declarationSymbol;

        public AccessibilityCondition(ISymbol? declarationSymbol, SemanticModel semanticModel, CancellationToken cancellationToken) :
            base(semanticModel, cancellationToken) => _declarationSymbol = declarationSymbol;

        public override bool Check()
        {
            // With a null symbol, the pattern tests null against the listed values, and that
            // yields true.
            return _declarationSymbol?.DeclaredAccessibility is not (
                Accessibility.Protected or
                Accessibility.Public);
        }
    }
}
