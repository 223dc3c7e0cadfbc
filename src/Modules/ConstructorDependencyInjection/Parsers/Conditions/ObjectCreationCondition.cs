/*
 * Inspects the constructors that GetObjectCreations resolves for the class. The base type is let
 * through only when each of those constructors either takes no parameters or satisfies
 * MethodCallPassArgumentType for the base type name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class ObjectCreationCondition : AbstractCondition
    {
        private readonly string _baseTypeName;
        private readonly SyntaxNode _classDeclaration;

        public ObjectCreationCondition(string baseTypeName,
            SyntaxNode classDeclaration,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken)
        {
            _baseTypeName = baseTypeName;
            _classDeclaration = classDeclaration;
        }

        public override bool Check()
        {
            var objectCreationSymbols = _classDeclaration.GetObjectCreations(Model, Token).ToList();

            // A class with no object creations passes outright.
            return !objectCreationSymbols.Any() || ObjectCreationsPassBaseType(_baseTypeName, objectCreationSymbols);
        }

        private static bool ObjectCreationsPassBaseType(string baseTypeName, IEnumerable<IMethodSymbol> objectCreations)
        {
            // A parameterless constructor such as new Foo() passes without further checks. A
            // constructor like new Foo(_service) must pass the argument check.
            return objectCreations.All(x => !x.Parameters.Any() || x.MethodCallPassArgumentType(baseTypeName));
        }
    }
}
