/*
 * Requires each type argument of the parameter's type to reappear, by ordinal name, among the base
 * type's type arguments. For Repo<T> with base IRepo<T> the check passes. With a non-generic
 * IRepo, T is missing and the check fails.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class GenericTypeCondition : AbstractCondition
    {
        private readonly INamedTypeSymbol _baseType;
        private readonly ITypeSymbol _currentSymbol;

        public GenericTypeCondition(
            ITypeSymbol currentSymbol,
            INamedTypeSymbol baseType,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken)
        {
            _currentSymbol = currentSymbol;
            _baseType = baseType;
        }

        public override bool Check()
        {
            // Arrays and type parameters are not named types, so they pass unchecked.
            if (_currentSymbol is not INamedTypeSymbol namedTypeSymbol)
                return true;

            // A non-generic parameter type has no type arguments, so All over the empty set is
            // true.
            return namedTypeSymbol.TypeArguments.All(x => _baseType.TypeArguments.Any(t => t.Name.Equals(x.Name, StringComparison.Ordinal)));
        }
    }
}
