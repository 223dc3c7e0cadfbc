/*
 * Decides whether a constructor parameter's class type can be replaced by one of its base types,
 * and records what to replace. IsDesiredNode walks from the parameter up to its constructor and
 * class, filters the parameter type, gathers base-type candidates and tests them in order through
 * DependencyInjectionConditions. ReplaceOptions holds the result of the last call that reached a
 * passing candidate, so read it only right after IsDesiredNode returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Models;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers
{
    public class ConstructorsDependencyInjectionParser : ISyntaxNodesParser
    {
        /// <summary>
        /// If any base type gathered with the first flag set has this simple name, the parameter
        /// gets no candidates at all.
        /// </summary>
        private static readonly string[] IgnoredBaseTypeNames = {"DbContext"};

        public DependencyInjectionReplaceOptions? ReplaceOptions { get; private set; }
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (!(node is ParameterSyntax parameter))
                return false;

            var constructor = parameter.FindFirstParent<ConstructorDeclarationSyntax>(3);
            var classDeclaration = constructor?.FindFirstParent<ClassDeclarationSyntax>();
            // A record's constructor has a RecordDeclarationSyntax parent, not
            // ClassDeclarationSyntax, so constructors of records and structs are rejected here.
            if (constructor == null || classDeclaration == null)
                return false;

            var typeSymbol = semanticModel.GetNodeTypeSymbol(parameter, cancellationToken);
            if (typeSymbol == null)
                return false;

            if (!ParameterTypeIsValid(typeSymbol))
                return false;

            var bases = GetAllBaseTypes(typeSymbol).ToList();
            if (!bases.Any())
                return false;

            // This symbol is shared by every candidate. It may be null, and each condition that
            // reads it treats null as passing.
            var initialDeclaration = constructor.GetInitializedDeclaration(parameter, semanticModel, cancellationToken);
            foreach (var baseType in bases)
            {
                var arguments = new CheckTypeArguments(baseType,
                    classDeclaration,
                    typeSymbol,
                    initialDeclaration,
                    constructor,
                    parameter);
                // The first candidate that passes ends the loop, whether or not the final check
                // below succeeds.
                if (!CanUseBaseType(arguments, semanticModel, cancellationToken))
                    continue;

                var replaceNodes = GetReplacingNodes(parameter, initialDeclaration, semanticModel, cancellationToken);
                ReplaceOptions = CreateReplaceOptions(baseType, replaceNodes);

                // For example, take parameter type FooService with candidates IFooService, then
                // BaseService. If IFooService passes, it is chosen and BaseService is never tried.
                // If the passing candidate has the parameter type's own name, the method returns
                // false.
                return ReplaceOptions.IsValid() && !baseType.Name.Equals(typeSymbol.Name, StringComparison.Ordinal);
            }

            return false;
        }

        private static IEnumerable<INamedTypeSymbol> GetAllBaseTypes(ITypeSymbol typeSymbol)
        {
            // The first call gathers the set that is scanned for ignored names. The second call,
            // with different flags, yields the candidates actually tried.
            var bases = SemanticExtensions.GetAllBaseTypes(typeSymbol, true, true);

            return bases.Any(x => IgnoredBaseTypeNames.Any(name => x.Name.Equals(name, StringComparison.Ordinal)))
                ? Enumerable.Empty<INamedTypeSymbol>()
                : SemanticExtensions.GetAllBaseTypes(typeSymbol, false, true);
        }

        private static DependencyInjectionReplaceOptions CreateReplaceOptions(INamedTypeSymbol baseType, IEnumerable<SyntaxNode> replacingNodes)
        {
            // For IRepository<User, int> this gives "<User, int>". For a non-generic base it gives
            // an empty string.
            var generic = baseType.TypeArguments.Any() ? $"<{string.Join(", ", baseType.TypeArguments)}>" : string.Empty;

            return new DependencyInjectionReplaceOptions(baseType, replacingNodes, generic);
        }

        private static bool CanUseBaseType(CheckTypeArguments arguments, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var checker = new DependencyInjectionConditions(arguments, semanticModel, cancellationToken);

            return checker.Check();
        }

        /// <summary>
        /// Only plain classes qualify. String and object carry a SpecialType, interfaces have
        /// another TypeKind, and tuples and generic collections are excluded.
        /// </summary>
        private static bool ParameterTypeIsValid(ITypeSymbol typeSymbol)
        {
            return typeSymbol != null &&
                   typeSymbol.TypeKind == TypeKind.Class &&
                   typeSymbol.SpecialType == SpecialType.None &&
                   !typeSymbol.IsTupleType &&
                   !typeSymbol.IsValueType &&
                   !typeSymbol.IsGenericCollection();
        }

        private static IEnumerable<SyntaxNode> GetReplacingNodes(SyntaxNode parameter, ISymbol? declarationSymbol, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The parameter is always the first node, so IsValid then depends only on the base
            // type.
            var replacingNodes = new List<SyntaxNode> {parameter};

            var declarationType = declarationSymbol?.GetSymbolType();
            var parameterTypeName = semanticModel.GetNodeTypeSymbol(parameter, cancellationToken)?.Name;
            // The member declaration is replaced too only when its type name equals the
            // parameter's type name. A field already typed as an interface stays as it is.
            if (declarationType == null || string.IsNullOrEmpty(parameterTypeName) || !declarationType.Name.Equals(parameterTypeName, StringComparison.Ordinal))
                return replacingNodes;

            // A field's declaring syntax is its variable declarator, so the walk climbs up to the
            // whole field or property declaration, which holds the type.
            var declarationNode = declarationSymbol?.DeclaringSyntaxReferences.FirstOrDefault()?
                .GetSyntax(cancellationToken)
                .FindFirstParentOfTypes(typeof(FieldDeclarationSyntax), typeof(PropertyDeclarationSyntax));
            if (declarationNode == null)
                return replacingNodes;

            replacingNodes.Add(declarationNode);

            return replacingNodes;
        }
    }
}
