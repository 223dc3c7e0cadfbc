/*
 * Symbol queries for analyzers over Roslyn's semantic model. They walk base types and interfaces,
 * recognize collections, tasks and validator types, read the type of a node or symbol, and test
 * whether a node sits inside an argument whose parameter type is named Expression. GetAllBaseTypes
 * and its filter feed IsGenericCollection, GetValidatedDataMembers and GetBaseValidator. Identity
 * against System types goes through IsType, which turns a reflection Type into a compilation
 * symbol by metadata name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Extensions.Semantic
{
    public static class SemanticExtensions
    {
        /// <summary>
        /// The containing namespace's display text is compared by prefix, so a namespace named
        /// NorradorX also counts; a null symbol gives false.
        /// </summary>
        public static bool InNorradorNamespace(this ISymbol? symbol)
            => symbol?.ContainingNamespace.ToDisplayString().StartsWith("Norrador", StringComparison.InvariantCulture) ?? false;

        public static IEnumerable<INamedTypeSymbol> GetAllBaseTypes(
            this ITypeSymbol? symbol,
            bool withFullHierarchy = false,
            bool ignoreSystemTypes = true
        )
        {
            if (symbol == null)
                return Array.Empty<INamedTypeSymbol>();

            IEnumerable<INamedTypeSymbol> types = withFullHierarchy ? symbol.AllInterfaces : symbol.Interfaces;

            if (symbol.BaseType == null)
                return GetFilteredTypeSymbols(types, ignoreSystemTypes);

            // The direct base class is put first, so callers see it before any interface.
            types = types.Prepend(symbol.BaseType);

            if (withFullHierarchy)
                types = types.Concat(symbol.BaseType.GetAllBaseTypes(withFullHierarchy: true));

            return GetFilteredTypeSymbols(types, ignoreSystemTypes);
        }

        public static IEnumerable<INamedTypeSymbol> GetFilteredTypeSymbols(
            this IEnumerable<INamedTypeSymbol> types,
            bool ignoreSystemTypes)
        {
            if (!ignoreSystemTypes)
                return types.Where(x => x.SpecialType != SpecialType.System_Object);

            var ignoredTypeNames = new[]
            {
                "IEquatable",
                "Enum",
                "IComparable",
                "IFormattable",
                "IConvertible"
            };

            // Names compare exactly and without arity, so IEquatable<T> is dropped by its Name
            // IEquatable, as is any user type with one of these names.
            return types.Where(x =>
                x.SpecialType != SpecialType.System_Object && ignoredTypeNames.All(n => !n.Equals(x.Name, StringComparison.Ordinal))
            );
        }

        public static bool IsMethodWithReturnType(this ISymbol? symbol)
        {
            if (symbol is not IMethodSymbol method)
                return false;

            // Any return type whose name starts with Task counts only when it is generic, so
            // Task<int> gives true and Task gives false. ValueTask does not match the prefix and
            // falls to the void check.
            return method.ReturnType is INamedTypeSymbol returnType
                ? returnType.Name.StartsWith("Task", StringComparison.Ordinal) ? returnType.TypeParameters.Any() : !method.ReturnsVoid
                : !method.ReturnsVoid;
        }

        public static ITypeSymbol? GetNodeTypeSymbol(this SemanticModel semanticModel, SyntaxNode node, CancellationToken cancellationToken)
        {
            // Only properties, fields, methods and parameters map to a type syntax; other nodes
            // give null. A field declaration uses the type shared by all its variables.
            TypeSyntax? typeSyntax = node switch
            {
                PropertyDeclarationSyntax property => property.Type,
                FieldDeclarationSyntax field => field.Declaration.Type,
                MethodDeclarationSyntax method => method.ReturnType,
                ParameterSyntax param => param.Type,
                _ => null
            };

            return typeSyntax == null ? null : semanticModel.GetTypeInfo(typeSyntax, cancellationToken).Type;
        }

        public static bool IsGenericCollection(this ITypeSymbol? type)
        {
            if (type is not INamedTypeSymbol symbol)
                return false;

            // The type itself is appended, so IEnumerable<T> qualifies through its own name and
            // List<int> through its interfaces.
            var allBaseTypes = type.GetAllBaseTypes(withFullHierarchy: true).Append(symbol);
            // Contains also matches the non-generic IEnumerable, so any generic type implementing
            // it counts, for example Dictionary<TKey, TValue>.
            return symbol.IsGenericType && allBaseTypes.Any(x => x.Name.Contains("IEnumerable"));
        }

        public static ITypeSymbol? GetTypeOrGenericParameterSymbol(
            this SemanticModel semanticModel,
            ParameterSyntax parameter,
            CancellationToken cancellationToken
        )
        {
            ITypeSymbol? type = GetNodeTypeSymbol(semanticModel, parameter, cancellationToken);

            // A generic collection is replaced by its first type argument, so List<Order> gives
            // Order and Dictionary<string, int> gives string; other types pass through unchanged.
            if (type.IsGenericCollection())
                type = (type as INamedTypeSymbol)?.TypeArguments.FirstOrDefault();

            return type;
        }

        public static ITypeSymbol? GetCollectionEntityType(this ITypeSymbol? typeSymbol)
        {
            if (typeSymbol is IArrayTypeSymbol arrayType)
                return arrayType.ElementType;

            return !typeSymbol.IsGenericCollection()
                ? null
                : (typeSymbol as INamedTypeSymbol)?.TypeArguments.FirstOrDefault();
        }

        public static ITypeSymbol? GetSymbolType(this ISymbol symbol)
            => symbol switch
            {
                IFieldSymbol field => field.Type,
                IPropertySymbol property => property.Type,
                IMethodSymbol method => method.ReturnType,
                ILocalSymbol local => local.Type,
                IParameterSymbol parameter => parameter.Type,
                _ => null
            };

        public static bool ContainsAttributeName(this ISymbol? symbol, string name)
        {
            var attributes = symbol?.GetAttributes()
                .ToList();

            // Prefix match on the attribute class name, so passing Foo matches both FooAttribute
            // and FooBarAttribute.
            return attributes != null && attributes.Any(a => a.AttributeClass != null
                && a.AttributeClass.Name.StartsWith(name, StringComparison.InvariantCulture)
            );
        }

        public static bool MethodCallPassArgumentType(this IMethodSymbol? method, string typeName)
            => method != null && method.Parameters.Any(x => x.Type.Name.Equals(typeName, StringComparison.Ordinal));

        public static IEnumerable<ITypeSymbol> GetTypeArguments(this ISymbol symbol)
            => symbol switch
            {
                INamedTypeSymbol n => n.TypeArguments,
                IMethodSymbol m => m.TypeArguments,
                _ => Enumerable.Empty<ITypeSymbol>()
            };

        public static bool IsTask(this ITypeSymbol? type, SemanticModel semanticModel)
        {
            // The generic entries are open definitions; comparing them with the type's
            // OriginalDefinition lets Task<int> match Task<>.
            var allowedTypes = new[]
            {
                typeof(System.Threading.Tasks.Task),
                typeof(System.Threading.Tasks.Task<>),
                typeof(System.Threading.Tasks.ValueTask),
                typeof(System.Threading.Tasks.ValueTask<>)
            };

            return allowedTypes.Any(x => semanticModel.IsType(type?.OriginalDefinition, x));
        }

        public static bool HasReturnValue(this IMethodSymbol method, SemanticModel semanticModel)
        {
            if (method.ReturnsVoid)
                return false;

            var allowedTypes = new[]
            {
                typeof(System.Threading.Tasks.Task),
                typeof(System.Threading.Tasks.ValueTask),
            };

            // Plain Task and ValueTask count as having no value. The return type is compared as it
            // stands, so Task<int> differs in genericness from both and counts as having a value.
            return !allowedTypes.Any(x => semanticModel.IsType(method.ReturnType, x));
        }

        [JetBrains.Annotations.UsedImplicitly]
        public static bool IsType(this SemanticModel semanticModel, ITypeSymbol? typeSymbol, Type? type)
        {
            if (semanticModel == null || type == null)
                return false;

            var symbolForType = semanticModel.GetTypeSymbolForType(type);
            // The metadata lookup always yields the generic definition, so a mismatch in
            // genericness settles the answer before the symbol comparison; a type the compilation
            // lacks matches nothing.
            if (typeSymbol is INamedTypeSymbol named && named.IsGenericType != symbolForType?.IsGenericType)
                return false; //int vs List<int>

            return SymbolEqualityComparer.Default.Equals(symbolForType, typeSymbol);
        }

        [JetBrains.Annotations.UsedImplicitly]
        public static bool IsTypeOf<TType>(this SemanticModel semanticModel, ITypeSymbol typeSymbol)
            => semanticModel.IsType(typeSymbol, typeof(TType));

        public static INamedTypeSymbol? GetValidator(this ISymbol symbol)
        {
            if (symbol is not INamedTypeSymbol typeSymbol)
                return null;

            var genericValidatorAliases = new[]
            {
                "AbstractValidator",
                "CustomAbstractValidator",
                "SectionValidator"
            };

            // Substring match on the given symbol's own name only, not its bases, so
            // MyAbstractValidator is returned as well.
            return genericValidatorAliases.Any(x => typeSymbol.Name.Contains(x))
                ? typeSymbol
                : null;
        }

        public static IEnumerable<ISymbol> GetValidatedDataMembers(this ISymbol type)
        {
            if (type is not ITypeSymbol typeSymbol)
                return Enumerable.Empty<ISymbol>();

            // Gathers members of the type, every base type and every interface, then keeps public
            // or protected non-abstract properties and fields, except those of Nullable<T> type
            // such as int?. Private members, backing fields included, are excluded by the
            // accessibility check.
            return
                typeSymbol.GetAllBaseTypes(withFullHierarchy: true)
                    .Append(typeSymbol)
                    .SelectMany(x => x.GetMembers())
                    .Where(member => member switch
                         {
                             IPropertySymbol => true,
                             IFieldSymbol => true,
                             _ => false
                         } && !member.IsAbstract && member.DeclaredAccessibility is Accessibility.Public or Accessibility.Protected
                         && member.GetSymbolType()?.OriginalDefinition.SpecialType != SpecialType.System_Nullable_T
                    );
        }

        public static INamedTypeSymbol? GetBaseValidator(this ITypeSymbol? typeSymbol)
        {
            if (null == typeSymbol)
                return null;

            // Finds the arity-one CustomAbstractValidator anywhere in the hierarchy, ignoring its
            // namespace, and returns the constructed base such as CustomAbstractValidator<Order>,
            // or null.
            return typeSymbol.GetAllBaseTypes(withFullHierarchy: true)
                ?.FirstOrDefault(x => x.MetadataName.Equals("CustomAbstractValidator`1", StringComparison.Ordinal));
        }

        public static bool IsNotInExpressionArgument(this SemanticModel semanticModel, SyntaxNode? node, CancellationToken cancellationToken)
        {
            // Check if the node is not within a lambda expression passed as an argument to a method
            return node != null && !node.FindParentsUntil<InvocationExpressionSyntax>(
                    x => x is not MethodDeclarationSyntax
                 ).Any(
                    invocation =>
                    {
                        var methodSymbolInfo = semanticModel.GetSymbolInfo(invocation, cancellationToken);
                        var invocationMethodSymbol = methodSymbolInfo.Symbol as IMethodSymbol;
                        invocationMethodSymbol ??= methodSymbolInfo.CandidateSymbols.OfType<IMethodSymbol>().FirstOrDefault();
                        // A call that cannot be resolved, or one with any parameter whose type is
                        // named Expression, makes the method return false. Only the simple name is
                        // compared, so Expression<Func<T>> counts.
                        return invocationMethodSymbol == null || invocationMethodSymbol.Parameters.Any(x => x.Type.Name.Equals("Expression", StringComparison.Ordinal));
                    }
                );
        }

        public static bool IsEnumerable(this ITypeSymbol typeSymbol)
            => typeSymbol.IsGenericTypeOf("IEnumerable");

        public static bool IsGenericTypeOf(this ITypeSymbol typeSymbol, string typeName)
        {
            if (typeSymbol is not INamedTypeSymbol namedTypeSymbol)
                return false;

            // Arity one plus a name-suffix check, so ValueTask<int> matches Task, while List<T>
            // and the non-generic IEnumerable do not match IEnumerable.
            return namedTypeSymbol.IsGenericType &&
                namedTypeSymbol.MetadataName.EndsWith($"{typeName}`1", StringComparison.Ordinal);
        }

        public static ITypeSymbol GetNestedType(this ITypeSymbol typeSymbol)
        {
            // Collections and Task-like wrappers unwrap to their first type argument, arrays to
            // their element type, and anything else returns itself. Only one level is removed, so
            // Task<List<Order>> gives List<Order>.
            if (typeSymbol.IsGenericCollection() || typeSymbol.IsGenericTypeOf("Task"))
                return typeSymbol.GetTypeArguments().First();

            // if symbol is an array type, use element type
            if (typeSymbol is IArrayTypeSymbol arrayType)
            {
                return arrayType.ElementType;
            }

            return typeSymbol;
        }

        private static INamedTypeSymbol GetTypeSymbolForType(this SemanticModel semanticModel, Type type)
        {
            // The full name of a constructed type such as Task<int> includes its arguments and
            // cannot be looked up, so it is reduced to its definition first.
            if (!type.IsConstructedGenericType)
                return semanticModel.Compilation.GetTypeByMetadataName(type.FullName)!;

            var genericDef = type.GetGenericTypeDefinition();
            return semanticModel.Compilation.GetTypeByMetadataName(genericDef.FullName)!;
        }
    }
}
