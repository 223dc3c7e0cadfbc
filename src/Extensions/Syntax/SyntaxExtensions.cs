using System.Collections.Immutable;
using System.Text;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Extensions.Syntax;

/// <summary>
///     Provides extension methods for syntax nodes to help in querying and manipulating the syntax tree.
/// </summary>
public static class SyntaxExtensions
{
    private const string ObsoleteName = "Obsolete";

    private const string EmptyString = "";

    /// <summary>
    ///     Finds all parent nodes of a specified type starting from the given node, up to a specified limit.
    /// </summary>
    /// <typeparam name="TNode">The type of the syntax node to find.</typeparam>
    /// <param name="node">The starting node to search from.</param>
    /// <param name="limit">The maximum number of ancestors to search through. Default is int.MaxValue.</param>
    /// <returns>An enumerable collection of parent nodes of the specified type.</returns>
    public static IEnumerable<TNode> FindParents<TNode>(this SyntaxNode node, int limit = int.MaxValue)
        where TNode : SyntaxNode => node.GetThisAndParents(limit)
        .OfType<TNode>();

    /// <summary>
    ///     Finds all parent nodes of a specified type starting from the given node, up to a node that satisfies the provided
    ///     predicate.
    /// </summary>
    /// <typeparam name="TNode">The type of the syntax node to find.</typeparam>
    /// <param name="node">The starting node to search from.</param>
    /// <param name="untilPredicate">A predicate function that determines when to stop the search.</param>
    /// <returns>An enumerable collection of parent nodes of the specified type.</returns>
    public static IEnumerable<TNode> FindParentsUntil<TNode>(this SyntaxNode node, Func<SyntaxNode, bool> untilPredicate)
        where TNode : SyntaxNode
    {
        // A null predicate gives an empty result instead of an exception when the sequence is
        // enumerated.
        if (untilPredicate == null)
        {
            return [];
        }

        // The search includes the starting node, and it stops at the first ancestor for which the
        // predicate returns false rather than true.
        return node.GetThisAndParents(untilPredicate!)
            .OfType<TNode>();
    }

    /// <summary>
    ///     Finds the first parent node of a specified type starting from the given node, up to a specified limit.
    /// </summary>
    /// <typeparam name="TNode">The type of the syntax node to find.</typeparam>
    /// <param name="node">The starting node to search from.</param>
    /// <param name="limit">The maximum number of ancestors to search through. Default is int.MaxValue.</param>
    /// <returns>
    ///     The first parent node of the specified type, or null if none is found.
    /// </returns>
    public static TNode? FindFirstParent<TNode>(this SyntaxNode node, int limit = int.MaxValue)
        where TNode : SyntaxNode => node.FindParents<TNode>(limit)
        .FirstOrDefault();

    /// <summary>
    ///     Finds the first syntax node among specified types following the given node.
    /// </summary>
    /// <param name="node">The starting node.</param>
    /// <param name="types">An array of types to search for.</param>
    /// <returns>The first found SyntaxNode matching any of the specified types, or null if none is found.</returns>
    public static SyntaxNode? FindFirstParentOfTypes(this SyntaxNode node, params Type[] types)
    {
        if (node == null || types == null)
        {
            return null;
        }

        // Each type is searched over only the node and its nine nearest ancestors, so anything
        // higher up is never found. The order of the types array decides the winner: the first
        // type in the array with any match wins, even if another listed type sits closer to the
        // node.
        return types.Select(type => node.GetThisAndParents(10)
                .FirstOrDefault(x => x.GetType() == type))
            .FirstOrDefault(x => x != null);
    }

    /// <summary>
    ///     Finds the first descendant node of a specified type starting from the given node.
    /// </summary>
    /// <typeparam name="TNode">The type of the syntax node to find.</typeparam>
    /// <param name="node">The starting node to search from.</param>
    /// <returns>
    ///     The first descendant node of the specified type, or null if none is found.
    /// </returns>
    public static TNode? FindDown<TNode>(this SyntaxNode node)
        where TNode : SyntaxNode => node?.DescendantNodes()
        .OfType<TNode>()
        .FirstOrDefault();

    /// <summary>
    ///     Finds the using directive syntax for a specified namespace in the compilation unit.
    /// </summary>
    /// <param name="syntax">The compilation unit syntax to search within.</param>
    /// <param name="namespaceName">The name of the namespace to find.</param>
    /// <returns>
    ///     The UsingDirectiveSyntax of the specified namespace, or null if none is found.
    /// </returns>
    public static UsingDirectiveSyntax? FindImportDirective(this CompilationUnitSyntax? syntax, string namespaceName)
    {
        return
            syntax
                ?.DescendantNodes()
                .OfType<UsingDirectiveSyntax>()
                .FirstOrDefault(u => u.Name?.ToString() == namespaceName);
    }

    /// <summary>
    ///     Finds all invocation expressions for a specified member name within a class declaration.
    /// </summary>
    /// <param name="classDeclaration">The class declaration syntax to search within.</param>
    /// <param name="memberName">The name of the member to find invocations for.</param>
    /// <returns>
    ///     An enumerable collection of SyntaxNode elements representing member method invocations,
    ///     or an empty array if the class declaration is null or no matching invocations are found.
    /// </returns>
    public static IEnumerable<SyntaxNode> FindMemberMethodInvocations(this SyntaxNode? classDeclaration, string memberName)
    {
        if (classDeclaration == null)
        {
            return [];
        }

        // The search covers all descendants, so calls in nested types and lambdas are included.
        return classDeclaration.DescendantNodes()
            .OfType<InvocationExpressionSyntax>()
            .Where(i => ((i.Expression as MemberAccessExpressionSyntax)?.Expression as IdentifierNameSyntax)
                ?.Identifier.ValueText == memberName)
            .Select(x => x.IsLogLevelCheckInvocation() ? x : x.Parent!);
    }

    /// <summary>
    ///     Gets members of a class declaration that have specified modifiers.
    /// </summary>
    /// <typeparam name="TMember">The type of member declaration.</typeparam>
    /// <param name="classDeclaration">The class declaration syntax to search within.</param>
    /// <param name="modifierKinds">The modifier kinds to filter members by.</param>
    /// <returns>
    ///     An enumerable collection of TMember elements that have any of the specified modifiers,
    ///     or null if the class declaration is null.
    /// </returns>
    public static IEnumerable<TMember>? GetMembersWithModifiers<TMember>(this TypeDeclarationSyntax? classDeclaration, params SyntaxKind[] modifierKinds)
        where TMember : MemberDeclarationSyntax
    {
        // Descendants include members of nested types as well as direct members. A null
        // declaration gives null, not an empty sequence, so callers must check for it.
        return classDeclaration
            ?.DescendantNodes()
            .OfType<TMember>()
            .Where(m => m.HasAnyModifiers(modifierKinds));
    }

    /// <summary>
    ///     Checks if a member declaration has any of the specified modifiers.
    /// </summary>
    /// <param name="member">The member declaration syntax to check.</param>
    /// <param name="modifiers">The modifiers to check for.</param>
    /// <returns>
    ///     True if the member has any of the specified modifiers, otherwise false.
    /// </returns>
    public static bool HasAnyModifiers(this MemberDeclarationSyntax? member, params SyntaxKind[] modifiers)
    {
        // A null member and an empty modifier list both give false.
        return member?.Modifiers
            .Any(x => modifiers.Any(m => x.IsKind(m))) == true;
    }

    /// <summary>
    ///     Checks if a member is visible outside its assembly's internals and so needs documentation:
    ///     public and protected members, enum members and interface members.
    /// </summary>
    /// <param name="member">The member declaration syntax to check.</param>
    /// <returns>
    ///     True if the member needs documentation, otherwise false.
    /// </returns>
    public static bool HasDocumentedAccessModifiers(this MemberDeclarationSyntax member) =>
        member is EnumMemberDeclarationSyntax
        || member.Parent is InterfaceDeclarationSyntax
        || member.HasAnyModifiers(SyntaxKind.PublicKeyword, SyntaxKind.ProtectedKeyword);

    /// <summary>
    ///     Checks if the invocation is a log level check invocation.
    /// </summary>
    /// <param name="invocation">The invocation syntax to check.</param>
    /// <returns>
    ///     True if the invocation is a log level check invocation, otherwise false.
    /// </returns>
    public static bool IsLogLevelCheckInvocation(this InvocationExpressionSyntax? invocation)
    {
        // Matches by method name only, with an ordinal comparison, and requires a member access
        // form such as logger.IsEnabled(...). A bare IsEnabled(...) call does not match.
        return invocation?.IsInvokeMethod("IsEnabled") == true;
    }

    /// <summary>
    ///     Gets the return type of a method declaration, handling Task or Task<> return types.
    /// </summary>
    /// <param name="method">The method declaration syntax to get the return type from.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     The ITypeSymbol representing the method's return type, unwrapped from Task<> if applicable.
    /// </returns>
    public static ITypeSymbol? GetMethodReturnType(this BaseMethodDeclarationSyntax method, SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        // Get the symbol for the method
        var methodSymbol = semanticModel.GetDeclaredSymbol(method, cancellationToken)
            ?.GetSymbolType();

        // Check if the return type is Task<>
        if (methodSymbol.IsGenericTypeOf("Task"))
        {
            // Task<T> is unwrapped one level, so Task<List<int>> yields List<int>. A non-generic
            // Task is returned as is.
            return methodSymbol.GetNestedType(); // Get the inner type of Task<>
        }

        return methodSymbol; // Otherwise, return the method's return type
    }

    /// <summary>
    ///     Checks if an invocation expression corresponds to a specified method name.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to check.</param>
    /// <param name="methodName">The method name to check against.</param>
    /// <returns>
    ///     True if the invocation's method name matches the specified method name, otherwise false.
    /// </returns>
    public static bool IsInvokeMethod(this InvocationExpressionSyntax? invocation, string methodName)
    {
        if (invocation == null)
        {
            return false;
        }

        var calledMethod = invocation.GetCalledMethod();

        // GetCalledMethod gives an empty string for calls that are not member accesses, so those
        // calls never match any name.
        return !string.IsNullOrEmpty(calledMethod) && calledMethod.Equals(methodName, StringComparison.Ordinal)
            ;
    }

    /// <summary>
    ///     Gets the name of the method being called in an invocation expression.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to find the called method name from.</param>
    /// <returns>
    ///     The name of the called method, or an empty string if no method is found.
    /// </returns>
    public static string GetCalledMethod(this InvocationExpressionSyntax invocation)
        => invocation.Expression is MemberAccessExpressionSyntax memberAccess
            ? memberAccess.Name.ToString()
            : string.Empty;

    /// <summary>
    ///     Checks whether the member access expression has any of the specified names.
    /// </summary>
    /// <param name="access">The member access expression syntax to check.</param>
    /// <param name="names">An array of names to check against.</param>
    /// <returns>
    ///     True if the member access expression has any of the specified names, otherwise false.
    /// </returns>
    public static bool HasAnyNames(this MemberAccessExpressionSyntax access, params string[] names)
        => names.Any(x => access.Name.ToString()
            .Equals(x, StringComparison.Ordinal));

    /// <summary>
    ///     Gets the identifier name of the invocation expression.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to get the identifier name from.</param>
    /// <returns>
    ///     The identifier name of the invocation, or an empty string if none is found.
    /// </returns>
    public static string GetInvocationIdentifierName(this InvocationExpressionSyntax invocation)
    {
        return invocation.GetInvocationIdentifier()?.ToString() ?? string.Empty;
    }

    /// <summary>
    ///     Gets the identifier expression syntax of the invocation expression.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to get the identifier from.</param>
    /// <returns>
    ///     The identifier expression syntax of the invocation, or null if none is found.
    /// </returns>
    public static ExpressionSyntax? GetInvocationIdentifier(this InvocationExpressionSyntax invocation)
    {
        // Gives the receiver of a member-access call, for example "a.b" in a.b.M(). A plain M()
        // call yields null.
        return (invocation?.Expression as MemberAccessExpressionSyntax)?.Expression;
    }

    /// <summary>
    ///     Changes the method name and optionally the generic type in the invocation expression.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to update.</param>
    /// <param name="methodName">The new method name to set.</param>
    /// <param name="genericType">The generic type to set, if any.</param>
    /// <returns>
    ///     The updated InvocationExpressionSyntax with the new method name and generic type.
    /// </returns>
    public static InvocationExpressionSyntax WithMethodName(this InvocationExpressionSyntax? invocation, string methodName, string genericType = "")
    {
        // An empty method name, a null invocation, or a call that is not a member access returns
        // the input unchanged, which may be null despite the non-nullable return type.
        if (string.IsNullOrEmpty(methodName) ||
            invocation?.Expression is not MemberAccessExpressionSyntax memberAccessExpression)
        {
            return invocation!;
        }

        // Only a single generic argument is supported, and it is parsed as a plain identifier. A
        // qualified or nested type name is built as one identifier token rather than parsed.
        SimpleNameSyntax identifier = SyntaxFactory.IdentifierName(methodName);

        if (!string.IsNullOrEmpty(genericType))
        {
            identifier = SyntaxFactory.GenericName(methodName)
                .WithTypeArgumentList(
                    SyntaxFactory.TypeArgumentList(
                        SyntaxFactory.SingletonSeparatedList<TypeSyntax>(
                            SyntaxFactory.IdentifierName(genericType))));
        }

        // The receiver and the access kind are kept, so a pointer access (->) stays a pointer
        // access. The old name's trivia is not carried over to the new name.
        return invocation.WithExpression(
            SyntaxFactory.MemberAccessExpression(
                memberAccessExpression.Kind(),
                memberAccessExpression.Expression,
                identifier));
    }

    /// <summary>
    ///     Determines if the given syntax node has the specified type name.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="typeName">The type name to look for.</param>
    /// <param name="fullEquality">
    ///     If true, performs a full type name comparison; otherwise, compares only the first token of
    ///     the type syntax.
    /// </param>
    /// <returns>
    ///     True if the node has the specified type name, otherwise false.
    /// </returns>
    public static bool HasTypeName(this SyntaxNode node, string typeName, bool fullEquality = false)
    {
        TypeSyntax? type = node switch
        {
            PropertyDeclarationSyntax propertyDeclaration => propertyDeclaration.Type,
            FieldDeclarationSyntax fieldDeclaration => fieldDeclaration.Declaration.Type,
            ParameterSyntax parameter => parameter.Type,
            MethodDeclarationSyntax methodDeclaration => methodDeclaration.ReturnType,
            _ => null
        };

        // In partial mode only the first token is compared. For List<int> that token is List, and
        // for System.String it is System, so callers must pass the leading token.
        var returnTypeName = fullEquality
            ? type?.ToString()
            : type?.GetFirstToken()
                .Text;
        // Node kinds other than property, field, parameter and method always give false. The
        // null-forgiving operator is sound because returnTypeName is null only when type is null,
        // which the earlier check rules out.
        return type is not null && returnTypeName!.Equals(typeName, StringComparison.Ordinal);
    }

    /// <summary>
    ///     Gets the documentation comment from a syntax node as a concatenated string.
    /// </summary>
    /// <param name="node">The syntax node to get the documentation comment from.</param>
    /// <returns>
    ///     A concatenated string of documentation comments, or an empty string if none are found.
    /// </returns>
    public static string GetDocumentationComment(this SyntaxNode? node)
    {
        if (node == null)
        {
            return string.Empty;
        }

        // GetStructure returns null for plain comment and whitespace trivia, so only structured
        // trivia survives: documentation comments and directives. Region directives are dropped,
        // but other directives such as #if remain in the result.
        var comments = node.GetLeadingTrivia()
            .Select(t => t.GetStructure()
                ?.ToFullString())
            .Where(t => !string.IsNullOrWhiteSpace(t) && !t.StartsWith("#region", StringComparison.Ordinal))
            .ToList();

        // The capacity is only an initial size hint. Each entry is followed by a newline, and an
        // empty result means no structured trivia was found.
        var builder = new StringBuilder(comments.Count);

        foreach (var comment in comments)
        {
            builder.AppendLine(comment);
        }

        return builder.ToString();
    }

    /// <summary>
    ///     Checks if the parent syntax nodes (method and type) of the provided node are static.
    /// </summary>
    /// <param name="node">The syntax node whose parent nodes are to be checked.</param>
    /// <returns>
    ///     True if any of the parent nodes (method or type) are static, otherwise false.
    /// </returns>
    public static bool HasStaticParents(this SyntaxNode node)
    {
        // Only the nearest enclosing method is checked. A static local function or lambda inside
        // it is not treated as static.
        var parentMethod = node.FindFirstParent<MethodDeclarationSyntax>();

        if (parentMethod != null && parentMethod.Modifiers.Any(SyntaxKind.StaticKeyword))
        {
            return true;
        }

        // Only the nearest enclosing type is checked, so a nested type in a static outer type
        // counts as static only if it is marked static itself.
        var parentType = node.FindFirstParent<TypeDeclarationSyntax>();
        return parentType != null && parentType.Modifiers.Any(SyntaxKind.StaticKeyword);
    }

    /// <summary>
    ///     Finds all access expressions containing a specific instance name within a scope node.
    /// </summary>
    /// <param name="scope">The scope node to search within.</param>
    /// <param name="instanceName">The instance name to search for.</param>
    /// <returns>An enumerable collection of ExpressionSyntax matching the criteria.</returns>
    public static IEnumerable<ExpressionSyntax> FindAccessExpressions(this SyntaxNode? scope, string instanceName)
    {
        if (scope is null)
        {
            return [];
        }

        // Only accesses whose receiver is a bare identifier can match. For a.b.c, the inner a.b
        // matches "a", but the outer access with receiver a.b does not.
        var accessExpressions = scope.DescendantNodes()
            .Where(x => x is MemberAccessExpressionSyntax or ConditionalAccessExpressionSyntax)
            .OfType<ExpressionSyntax>();

        return accessExpressions.Where(e =>
            e.GetAccessExpressionIdentifier()?.Identifier.ValueText.Equals(instanceName, StringComparison.Ordinal) ==
            true);
    }

    /// <summary>
    ///     Gets the identifier name syntax from an access expression.
    /// </summary>
    /// <param name="expression">The expression syntax to extract the identifier from.</param>
    /// <returns>The identifier name syntax, or null if not found.</returns>
    public static IdentifierNameSyntax? GetAccessExpressionIdentifier(this ExpressionSyntax? expression)
    {
        var name = expression switch
        {
            MemberAccessExpressionSyntax memberAccess => memberAccess.Expression,
            ConditionalAccessExpressionSyntax conditionalAccess => conditionalAccess.Expression,
            _ => null
        };

        return name as IdentifierNameSyntax;
    }

    /// <summary>
    ///     Gets an argument from an invocation expression by its name.
    /// </summary>
    /// <param name="invocation">The invocation expression to search within.</param>
    /// <param name="name">The name of the argument to find.</param>
    /// <returns>The argument syntax matching the name, or null if not found.</returns>
    public static ArgumentSyntax? GetArgumentByName(this InvocationExpressionSyntax? invocation, string name)
    {
        // Matches an argument whose value expression is the identifier, for example M(name). It
        // does not match a named argument such as M(name: x).
        return invocation?.ArgumentList.Arguments.FirstOrDefault(a =>
            a.Expression is IdentifierNameSyntax identifier && identifier.Identifier.ValueText.Equals(name, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Gets all object creation expressions within a class declaration.
    /// </summary>
    /// <param name="classDeclaration">The class declaration syntax to search within.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>An enumerable collection of IMethodSymbol representing the created objects.</returns>
    public static IEnumerable<IMethodSymbol>? GetObjectCreations(this SyntaxNode? classDeclaration,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // The cast throws if any creation has no resolved symbol, because a null reference cannot
        // be cast to IMethodSymbol by Cast. A null declaration gives null, not an empty sequence.
        return classDeclaration?.DescendantNodes()
            .OfType<ObjectCreationExpressionSyntax>()
            .Select(x => semanticModel.GetSymbolInfo(x, cancellationToken)
                .Symbol)
            .Cast<IMethodSymbol>();
    }

    /// <summary>
    ///     Changes the type of a syntax node declaration (property, field, parameter) to a new type.
    /// </summary>
    /// <param name="node">The syntax node to change the type of.</param>
    /// <param name="typeName">The new type name to set.</param>
    /// <returns>
    ///     The modified syntax node with the new type, or null if the node is not a supported type.
    /// </returns>
    public static SyntaxNode? ChangeDeclarationType(this SyntaxNode? node, string typeName)
    {
        return node switch
        {
            PropertyDeclarationSyntax property => SyntaxFactoryHelper.ChangePropertyType(property, typeName),
            FieldDeclarationSyntax field => SyntaxFactoryHelper.ChangeFieldType(field, typeName),
            ParameterSyntax parameter => SyntaxFactoryHelper.ChangeParameterType(parameter, typeName),
            _ => null
        };
    }

    /// <summary>
    ///     Determines whether the specified SyntaxNode is an extension method of a given type.
    /// </summary>
    /// <param name="node">The SyntaxNode to check.</param>
    /// <param name="typeName">The name of the type to check against.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the node is an extension method of the specified type; otherwise, false.</returns>
    public static bool IsExtensionsMethodOfType(this SyntaxNode? node, string typeName, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var invocation = node?.FindFirstParent<InvocationExpressionSyntax>();

        // The nearest enclosing invocation is used, so a node deep inside an argument is judged by
        // the call that contains it.
        if (invocation is null ||
            semanticModel.GetSymbolInfo(invocation, cancellationToken)
                .Symbol is not IMethodSymbol methodSymbol)
        {
            return false;
        }

        // ReducedFrom is set only for calls made in extension form, such as x.M(). The check
        // passes if any parameter of the unreduced method has that simple type name, not just the
        // this parameter.
        return methodSymbol.IsExtensionMethod &&
               methodSymbol.ReducedFrom is not null &&
               methodSymbol.ReducedFrom.Parameters.Any(x => x.Type.Name.Equals(typeName, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Determines whether the specified SyntaxNode is a controller by checking its base type.
    /// </summary>
    /// <param name="node">The SyntaxNode to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the node is a controller; otherwise, false.</returns>
    public static bool IsController(this SyntaxNode? node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        if (node is not BaseTypeDeclarationSyntax typeDeclarationSyntax)
        {
            return false;
        }

        // Names are compared without namespaces, so any base type named Controller or
        // ControllerBase counts.
        string[] controllerTypeNames = ["Controller", "ControllerBase"];
        var namedTypeSymbol = typeDeclarationSyntax.GetSymbol<INamedTypeSymbol>(semanticModel, cancellationToken);
        var baseType = namedTypeSymbol?.BaseType;

        if (baseType is null)
        {
            return false;
        }

        // Recursion follows the base type only when it is declared in source, with the model of
        // the tree that declares it. For metadata types the syntax is null, and the recursive call
        // returns false, which ends the walk.
        SyntaxNode? baseTypeSyntax = baseType.DeclaringSyntaxReferences.FirstOrDefault()
            ?.GetSyntax(cancellationToken);
        var baseTypeModel = baseTypeSyntax is null || baseTypeSyntax.SyntaxTree == semanticModel.SyntaxTree
            ? semanticModel
            : semanticModel.Compilation.GetSemanticModel(baseTypeSyntax.SyntaxTree);
        return controllerTypeNames.Contains(baseType.Name) || baseTypeSyntax.IsController(baseTypeModel, cancellationToken);
    }

    /// <summary>
    ///     Gets the symbol (like method or type) associated with the syntax node using the semantic model.
    /// </summary>
    /// <typeparam name="TSymbol">The type of symbol expected from the syntax node.</typeparam>
    /// <param name="node">The syntax node to get the symbol for.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>The symbol of the specified type associated with the syntax node, or null if not found.</returns>
    public static TSymbol? GetSymbol<TSymbol>(this SyntaxNode? node, SemanticModel semanticModel,
        CancellationToken cancellationToken) where TSymbol : class, ISymbol
    {
        if (node == null)
        {
            return null;
        }

        try
        {
            // GetSymbolInfo resolves references, and GetDeclaredSymbol is the fallback for
            // declarations. The ArgumentException catch covers nodes that the semantic model
            // rejects, for example a node from another syntax tree.
            var symbol = semanticModel.GetSymbolInfo(node, cancellationToken).Symbol ??
                         semanticModel.GetDeclaredSymbol(node, cancellationToken);
            return symbol as TSymbol;
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    /// <summary>
    ///     Appends a leading trivia to the existing leading trivia of the syntax node.
    /// </summary>
    /// <param name="node">The syntax node to modify.</param>
    /// <param name="trivia">The trivia to append.</param>
    /// <returns>A new syntax node with the appended leading trivia.</returns>
    public static SyntaxNode? AppendLeadingTrivia(this SyntaxNode? node, SyntaxTrivia trivia)
    {
        if (node == null)
        {
            return null;
        }

        var existingTrivias = node.GetLeadingTrivia();
        var existingTriviaStr = existingTrivias.Select(x => x.GetStructure()
                ?.ToFullString())
            .ToList();

        // When the existing leading trivia has no structured content, such as plain whitespace or
        // comments, it is replaced by the new trivia. This drops indentation and ordinary
        // comments. Otherwise the trivia is appended after the existing items.
        if (string.IsNullOrWhiteSpace(string.Join(string.Empty, existingTriviaStr)))
        {
            return node.WithLeadingTrivia(trivia);
        }

        return node.WithLeadingTrivia(existingTrivias.Append(trivia));
    }

    /// <summary>
    ///     Retrieves the <see cref="ISymbol" /> representing the variable or field that a specified parameter is initialized to
    ///     within a given constructor syntax node, if such an initialization exists.
    /// </summary>
    /// <param name="constructor">The constructor syntax node to search within.</param>
    /// <param name="parameter">The parameter syntax node to find the initialization for.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     The <see cref="ISymbol" /> of the variable or field that the parameter is assigned to within the constructor, or
    ///     null if no initialization is found.
    /// </returns>
    public static ISymbol? GetInitializedDeclaration(this SyntaxNode? constructor, ParameterSyntax parameter, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // Matches the first plain assignment whose right side is written exactly as the parameter
        // name, such as _x = x. Compound assignments and assignments like this._x = x are skipped,
        // because only a bare identifier on the left is accepted.
        var identifier = constructor?.DescendantNodes()
            .OfType<AssignmentExpressionSyntax>()
            .Where(x =>
                x.IsKind(SyntaxKind.SimpleAssignmentExpression) &&
                x.Right.ToString()
                    .Equals(parameter.Identifier.ValueText, StringComparison.Ordinal))
            .Select(x => x.Left)
            .OfType<IdentifierNameSyntax>()
            .FirstOrDefault();

        if (identifier is null)
        {
            return null;
        }

        return semanticModel.GetSymbolInfo(identifier, cancellationToken)
            .Symbol;
    }

    /// <summary>
    ///     Gets the members of a type declaration syntax node.
    /// </summary>
    /// <param name="node">The type declaration syntax node.</param>
    /// <returns>An enumerable of member declaration syntax nodes, or an empty enumerable if none are found.</returns>
    public static IEnumerable<MemberDeclarationSyntax> GetTypeMembers(this BaseTypeDeclarationSyntax? node)
    {
        // Enum members are exposed through the same MemberDeclarationSyntax base type. A null node
        // or any other declaration kind gives an empty sequence.
        IEnumerable<MemberDeclarationSyntax>? typeMembers = node switch
        {
            TypeDeclarationSyntax typeDeclaration => typeDeclaration.Members,
            EnumDeclarationSyntax enumDeclaration => enumDeclaration.Members.Cast<MemberDeclarationSyntax>(),
            _ => null
        };

        return typeMembers ?? [];
    }

    /// <summary>
    ///     Gets the full name of a type declaration syntax node, including type parameters if present.
    /// </summary>
    /// <param name="typeDeclaration">The type declaration syntax node.</param>
    /// <returns>A string representing the full name of the type.</returns>
    public static string? GetFullName(this TypeDeclarationSyntax? typeDeclaration)
    {
        // Parameters.ToString() joins the parameters with commas, so Foo<T, U> is rebuilt as
        // "Foo<T, U>".
        return typeDeclaration?.TypeParameterList == null ? typeDeclaration?.Identifier.ValueText : typeDeclaration.Identifier.ValueText + "<" + typeDeclaration.TypeParameterList.Parameters.ToString() + ">";
    }

    /// <summary>
    ///     Checks if a given syntax node matches an expected member access pattern.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="instanceName">The expected instance name in the member access expression.</param>
    /// <param name="memberNames">The expected member names in the member access expression.</param>
    /// <returns>True if the node is an expected member access; otherwise, false.</returns>
    public static bool IsExpectedMemberAccess(this SyntaxNode? node, string instanceName, IEnumerable<string> memberNames)
    {
        return node.GetExpectedMemberAccess(instanceName, memberNames) != null;
    }

    /// <summary>
    ///     Checks if a given syntax node matches an expected member access pattern and returns the member access expression
    ///     syntax if valid.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="instanceName">The expected instance name in the member access expression.</param>
    /// <param name="memberNames">The expected member names in the member access expression.</param>
    /// <returns>
    ///     The member access expression syntax if the node is an expected member access; otherwise, null.
    /// </returns>
    public static MemberAccessExpressionSyntax? GetExpectedMemberAccess(this SyntaxNode? node, string instanceName, IEnumerable<string> memberNames)
    {
        // Only a direct member access on a bare identifier qualifies, for example logger.Log.
        // Conditional accesses and longer chains give null.
        if (node is not MemberAccessExpressionSyntax memberAccess || string.IsNullOrEmpty(instanceName))
        {
            return null;
        }

        if (memberAccess.Expression is not IdentifierNameSyntax instanceIdentifier)
        {
            return null;
        }

        var instance = instanceIdentifier.Identifier.ValueText;
        var member = memberAccess.Name.ToString();

        if (string.IsNullOrEmpty(instance) || string.IsNullOrEmpty(member))
        {
            return null;
        }

        if (instanceName.Equals(instance, StringComparison.Ordinal) &&
            memberNames.Any(x => x.Equals(member, StringComparison.Ordinal)))
        {
            return memberAccess;
        }

        return null;
    }

    /// <summary>
    ///     Checks if a method is asynchronous by determining if its return type is a task.
    /// </summary>
    /// <param name="method">The method declaration syntax to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the method is asynchronous; otherwise, false.</returns>
    public static bool IsAsync(this MethodDeclarationSyntax? method, SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        if (method == null)
        {
            return false;
        }

        // The type symbol for the declaration node is used as the return type. The method counts
        // as async whenever that type is a task, whether or not the async modifier is present.
        var returnType = semanticModel.GetNodeTypeSymbol(method, cancellationToken);

        return returnType?.IsTask(semanticModel) == true;
    }

    /// <summary>
    ///     Gets the parameters of a method declaration that have a specified type.
    /// </summary>
    /// <typeparam name="TType">The type to match the parameter types against.</typeparam>
    /// <param name="method">The method declaration syntax to search within.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     An enumerable collection of ParameterSyntax elements that match the specified type, or an empty enumerable if the
    ///     method declaration is null.
    /// </returns>
    public static IEnumerable<ParameterSyntax> GetParametersByType<TType>(this BaseMethodDeclarationSyntax? method,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        if (method is null)
        {
            return [];
        }

        return method.ParameterList.Parameters.Where(x =>
            x.ParameterHasType<TType>(semanticModel, cancellationToken));
    }

    /// <summary>
    ///     Determines whether a method declaration has at least one parameter of a specified type.
    /// </summary>
    /// <typeparam name="TType">The type to check for in the parameters.</typeparam>
    /// <param name="method">The method declaration syntax to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     True if the method has a parameter of the specified type; otherwise, false.
    /// </returns>
    public static bool HasParameterWithType<TType>(this BaseMethodDeclarationSyntax? method,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return method is not null &&
               method.ParameterList.Parameters.Any(x =>
                   x.ParameterHasType<TType>(semanticModel, cancellationToken));
    }

    /// <summary>
    ///     Determines whether a constructor declaration has at least one parameter of a specified type.
    /// </summary>
    /// <typeparam name="TType">The type to check for in the parameters.</typeparam>
    /// <param name="constructor">The constructor declaration syntax to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     True if the constructor has a parameter of the specified type; otherwise, false.
    /// </returns>
    public static bool HasParameterWithType<TType>(this ConstructorDeclarationSyntax? constructor,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return constructor is not null && constructor.ParameterList.Parameters.Any(x =>
            x.ParameterHasType<TType>(semanticModel, cancellationToken));
    }

    /// <summary>
    ///     Determines whether a constructor declaration has at least one parameter of a specified type name.
    /// </summary>
    /// <param name="constructor">The constructor declaration syntax to check.</param>
    /// <param name="type">The type name to check for in the parameters.</param>
    /// <returns>True if the constructor has a parameter of the specified type name; otherwise, false.</returns>
    public static bool HasParameterWithType(this ConstructorDeclarationSyntax? constructor, string type)
    {
        // Only generic parameter types count, and only their name is compared, so type "ILogger"
        // matches ILogger<Foo> but never a plain ILogger.
        return constructor is not null && constructor.ParameterList.Parameters.Any(x =>
            x.Type is GenericNameSyntax genericName && genericName.Identifier.Text.Equals(type, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Determines whether the specified member has an attribute with the given name.
    /// </summary>
    /// <param name="member">The member declaration syntax to check.</param>
    /// <param name="attributeName">The name of the attribute to search for.</param>
    /// <returns>True if the member has the specified attribute; otherwise, false.</returns>
    public static bool HasAttributeName(this MemberDeclarationSyntax? member, string attributeName)
    {
        return member?.AttributeLists.Any(x =>
                x.Attributes.Any(a => a.Name.IsEquivalentTo(SyntaxFactory.ParseName(attributeName)))) ==
            true;
    }

    /// <summary>
    ///     Determines whether the specified member is marked as Obsolete.
    /// </summary>
    /// <param name="member">The member declaration syntax to check.</param>
    /// <returns>True if the member is marked as Obsolete; otherwise, false.</returns>
    public static bool IsObsolete(this MemberDeclarationSyntax? member)
    {
        return member.HasAttributeName(ObsoleteName);
    }

    /// <summary>
    ///     Determines whether the specified member is not marked as Obsolete.
    /// </summary>
    /// <param name="member">The member declaration syntax to check.</param>
    /// <returns>True if the member is not marked as Obsolete; otherwise, false.</returns>
    public static bool IsNotObsolete(this MemberDeclarationSyntax? member)
    {
        return !member.IsObsolete();
    }

    /// <summary>
    ///     Adds using directives to a compilation unit for the specified namespaces, excluding ones already present.
    /// </summary>
    /// <param name="unit">The compilation unit syntax to add using directives to.</param>
    /// <param name="usingNamespaces">The namespaces to add using directives for.</param>
    /// <returns>
    ///     The updated compilation unit syntax with new using directives added, or the original if no changes are needed.
    /// </returns>
    public static CompilationUnitSyntax? AddUsingDirectives(this CompilationUnitSyntax? unit,
        params string[] usingNamespaces)
    {
        // The namespace is taken before the null check, so a null unit throws here rather than
        // reaching the later null return. Only the first namespace declaration in the file is
        // considered.
        var currentNamespace = unit!.FindDown<BaseNamespaceDeclarationSyntax>();

        // A namespace is skipped if a using for it already exists or if it equals the file's own
        // namespace. Duplicates within usingNamespaces itself are not removed.
        List<string> missingUsingNamespaces = usingNamespaces
            .Where(x => unit!.FindImportDirective(x) is null && !x.Equals(currentNamespace?.Name.ToString(), StringComparison.Ordinal))
            .ToList();

        if (unit is null || !missingUsingNamespaces.Any())
        {
            return unit;
        }

        var directives = missingUsingNamespaces.Select(SyntaxFactoryHelper.UsingDirective)
            .ToArray();
        return unit.AddUsings(directives);
    }

    /// <summary>
    ///     Finds the first expression within a given expression that satisfies a specified predicate.
    /// </summary>
    /// <param name="expression">The expression to search within.</param>
    /// <param name="isExpectedPredicate">
    ///     A predicate to determine if an expression meets the specified conditions.
    /// </param>
    /// <returns>The first expression that satisfies the predicate, or null if none is found.</returns>
    public static ExpressionSyntax? FindFirstExpression(this ExpressionSyntax? expression, Func<ExpressionSyntax, bool> isExpectedPredicate)
    {
        // The expression itself is tested first, then its descendants in document order.
        return expression?.DescendantNodesAndSelf()
            .OfType<ExpressionSyntax>()
            .FirstOrDefault(isExpectedPredicate);
    }

    /// <summary>
    ///     Determines whether an identifier in an invocation expression has the specified type name.
    /// </summary>
    /// <param name="invocation">The invocation expression syntax to check.</param>
    /// <param name="typeName">The type name to search for in the identifiers.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if an identifier with the specified type name is found; otherwise, false.</returns>
    public static bool HasInstanceOfTypeName(this InvocationExpressionSyntax invocation, string typeName,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        return invocation.DescendantNodes()
            .OfType<IdentifierNameSyntax>()
            .Any(x => IsIdentifierOfTypeName(x, typeName, semanticModel, cancellationToken));
    }

    /// <summary>
    ///     Retrieves the invocation expression from a lambda expression argument in the given method invocation
    ///     expression.
    /// </summary>
    /// <param name="invocation">The method invocation expression that contains the lambda expression argument.</param>
    /// <returns>
    ///     The <see cref="InvocationExpressionSyntax" /> representing the invocation within the lambda expression, or null if
    ///     no such invocation is found.
    /// </returns>
    public static InvocationExpressionSyntax? GetLambdaInvocation(this InvocationExpressionSyntax invocation)
    {
        // Only the first simple lambda argument is used, with a single untyped parameter.
        // Block-bodied lambdas give null.
        var lambdaExpression = invocation.ArgumentList.Arguments.Select(x => x.Expression)
            .OfType<SimpleLambdaExpressionSyntax>()
            .FirstOrDefault();

        return lambdaExpression?.ExpressionBody as InvocationExpressionSyntax;
    }

    /// <summary>
    ///     Adds an invocation to a specified method of the current expression with the provided arguments.
    /// </summary>
    /// <param name="expression">The expression syntax to which the invocation will be added.</param>
    /// <param name="methodName">The name of the method to be invoked on the expression.</param>
    /// <param name="arguments">The arguments to be passed to the method.</param>
    /// <returns>
    ///     An InvocationExpressionSyntax representing the method invocation that includes the specified method name and
    ///     arguments.
    /// </returns>
    public static InvocationExpressionSyntax AddInvocation(this ExpressionSyntax expression, string methodName,
        IEnumerable<ArgumentSyntax> arguments)
    {
        return SyntaxFactory.InvocationExpression(
                SyntaxFactory.MemberAccessExpression(
                    SyntaxKind.SimpleMemberAccessExpression,
                    expression,
                    SyntaxFactory.IdentifierName(methodName)))
            .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SeparatedList(arguments)));
    }

    /// <summary>
    ///     Determines whether a type declaration syntax node is inherited from any of the specified types.
    /// </summary>
    /// <param name="typeDeclaration">The base type declaration syntax node to check.</param>
    /// <param name="types">An enumerable collection of type names to check against the base types.</param>
    /// <param name="semanticModel">The semantic model containing the syntax trees to check.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the type declaration is inherited from any of the specified types; otherwise, false.</returns>
    public static bool IsInheritedFrom(this BaseTypeDeclarationSyntax typeDeclaration, IEnumerable<string> types,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var baseTypes = GetNodeBaseTypes(typeDeclaration, semanticModel, cancellationToken);

        // Names are compared without namespaces and without generic arguments.
        return types.Any(name => baseTypes.Any(type => type.Name.Equals(name, StringComparison.Ordinal)));
    }

    /// <summary>
    ///     Determines whether a type declaration syntax node is inherited from a specified full type name.
    /// </summary>
    /// <param name="typeDeclaration">The base type declaration syntax node to check.</param>
    /// <param name="typeFullName">The full name of the type to check against the base types.</param>
    /// <param name="semanticModel">The semantic model containing the syntax trees to check.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the type declaration is inherited from the specified full type name; otherwise, false.</returns>
    public static bool IsInheritedFromFullName(this BaseTypeDeclarationSyntax typeDeclaration, string typeFullName,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var baseTypes = GetNodeBaseTypes(typeDeclaration, semanticModel, cancellationToken);

        // ToString gives the display name with namespace and any type arguments, so generic bases
        // must be given with their arguments, for example "Ns.Base<int>".
        return baseTypes.Any(typeSymbol => typeSymbol.ToString()
            .Equals(typeFullName, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Finds the first existing member declaration syntax node with any of the specified type names in the compilation
    ///     unit.
    /// </summary>
    /// <param name="unit">The compilation unit syntax to search within.</param>
    /// <param name="typeNames">The array of type names to search for.</param>
    /// <returns>
    ///     The first MemberDeclarationSyntax node with a matching type name, or null if none is found.
    /// </returns>
    public static MemberDeclarationSyntax? FindExistingDeclaration(this CompilationUnitSyntax unit, params string[]? typeNames)
    {
        if (unit is null)
        {
            return null;
        }

        // Only the first type declared in the file is searched, including the members of its
        // nested types.
        var type = unit.FindDown<TypeDeclarationSyntax>();

        if (type is null)
        {
            return null;
        }

        return type.DescendantNodes()
            .OfType<MemberDeclarationSyntax>()
            .FirstOrDefault(x => typeNames is not null && typeNames.Any(name => x.HasTypeName(name)));
    }

    /// <summary>
    ///     Gets the name of the node based on its identifier token.
    /// </summary>
    /// <param name="node">The syntax node from which to extract the name.</param>
    /// <returns>
    ///     The name of the node, or an empty string if the node type is unsupported or no valid name is found.
    /// </returns>
    public static string GetNodeName(this SyntaxNode node) => node.GetNodeIdentifier()
        .ValueText;

    /// <summary>
    ///     Gets the identifier token of a syntax node.
    /// </summary>
    /// <param name="node">The syntax node from which to extract the identifier token.</param>
    /// <returns>
    ///     The identifier token for the node, or <c>default(SyntaxToken)</c> if the node type is unsupported or no valid
    ///     identifier is found.
    /// </returns>
    public static SyntaxToken GetNodeIdentifier(this SyntaxNode node) => node switch
    {
        FieldDeclarationSyntax fieldDeclaration => fieldDeclaration.Declaration.Variables.First()
            .Identifier,
        PropertyDeclarationSyntax propertyDeclaration => propertyDeclaration.Identifier,
        MethodDeclarationSyntax methodDeclaration => methodDeclaration.Identifier,
        ParameterSyntax parameter => parameter.Identifier,
        BaseTypeDeclarationSyntax typeDeclaration => typeDeclaration.Identifier,
        EnumMemberDeclarationSyntax enumMemberDeclaration => enumMemberDeclaration.Identifier,
        _ => SyntaxFactory.Identifier(string.Empty)
    };

    /// <summary>
    ///     Determines whether a syntax node is within a class that implements specific domain model base types.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     True if the syntax node is within a class that implements INorradorDomainModel or INorradorValueObject;
    ///     otherwise, false.
    /// </returns>
    public static bool InNorradorDomainModel(this SyntaxNode node, SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        string[] domainModelBaseTypesNames = ["INorradorDomainModel", "INorradorValueObject"];
        var classDeclaration = node.FindFirstParent<TypeDeclarationSyntax>();
        // Types whose names start with NorradorAggregateRoot are excluded before any symbol lookup.
        if (classDeclaration is null || classDeclaration.Identifier.ValueText.StartsWith("NorradorAggregateRoot", StringComparison.Ordinal))
        {
            return false;
        }

        ITypeSymbol? symbol = semanticModel.GetDeclaredSymbol(classDeclaration, cancellationToken);
        if (symbol is null)
        {
            return false;
        }

        var baseTypes = symbol.GetAllBaseTypes();

        // Matches by simple name against the collected base types of the nearest enclosing type.
        return baseTypes.Any(type => domainModelBaseTypesNames.Contains(type.Name));
    }

    /// <summary>
    ///     Gets all XML nodes from the documentation comment trivia of a given syntax node.
    /// </summary>
    /// <param name="node">The syntax node from which to extract documentation XML nodes.</param>
    /// <returns>An enumerable collection of XML node syntax from the documentation comment trivia.</returns>
    public static IEnumerable<XmlNodeSyntax> GetDocumentationsXmlNodes(this SyntaxNode node)
    {
        return node.GetLeadingTrivia()
            .Select(x => x.GetStructure())
            .OfType<DocumentationCommentTriviaSyntax>()
            .SelectMany(x => x.Content);
    }

    /// <summary>
    ///     Retrieves the first XML empty element syntax containing an 'inheritdoc' tag from a C# syntax node.
    /// </summary>
    /// <param name="node">The C# syntax node to inspect for documentation comments.</param>
    /// <returns>
    ///     The first XML empty element syntax node containing the 'inheritdoc' tag,
    ///     or null if no such empty element is found.
    /// </returns>
    public static XmlEmptyElementSyntax? GetInheritDocTag(this CSharpSyntaxNode node)
        => node
            .GetDocumentationsXmlNodes()
            .OfType<XmlEmptyElementSyntax>()
            .FirstOrDefault(x => x.Name.ToString().Equals("inheritdoc", StringComparison.Ordinal));

    /// <summary>
    ///     Checks if the type is passed to the base initializer of the specified constructor.
    /// </summary>
    /// <param name="constructor">The constructor syntax node to check.</param>
    /// <param name="typeName">The fully qualified name of the type to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     True if the type is passed to the base initializer; otherwise, false.
    /// </returns>
    public static bool TypePassedToBaseInitializer(this ConstructorDeclarationSyntax? constructor, string typeName, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var baseInitializer = constructor?.FindDown<ConstructorInitializerSyntax>();

        if (baseInitializer is null)
        {
            return false;
        }

        var initializerSymbol = semanticModel.GetSymbolInfo(baseInitializer, cancellationToken)
            .Symbol;

        // The symbol is the base or this constructor being called. The type check itself is done
        // by MethodCallPassArgumentType.
        return initializerSymbol is IMethodSymbol methodSymbol && methodSymbol.MethodCallPassArgumentType(typeName);
    }

    /// <summary>
    ///     Retrieves the body statement from an expected statement node, such as if, else, while, do, for, or foreach
    ///     statements.
    /// </summary>
    /// <param name="node">The node representing one of the expected statement types.</param>
    /// <returns>
    ///     The body statement syntax if the node is an expected statement type; otherwise, null.
    /// </returns>
    public static StatementSyntax? GetExpectedStatementBody(this SyntaxNode node)
    {
        return node switch
        {
            IfStatementSyntax ifStatementSyntax => ifStatementSyntax.Statement,
            ElseClauseSyntax elseClauseSyntax => elseClauseSyntax.Statement,
            WhileStatementSyntax whileStatementSyntax => whileStatementSyntax.Statement,
            DoStatementSyntax doStatementSyntax => doStatementSyntax.Statement,
            ForStatementSyntax forStatementSyntax => forStatementSyntax.Statement,
            CommonForEachStatementSyntax commonForEachStatementSyntax => commonForEachStatementSyntax.Statement,
            _ => null
        };
    }

    /// <summary>
    ///     Determines whether the specified XML element has a name attribute with the given attribute value.
    /// </summary>
    /// <param name="element">The XML element syntax to check.</param>
    /// <param name="attributeValue">The expected value of the name attribute.</param>
    /// <returns>
    ///     True if the XML element has a name attribute with the specified value; otherwise, false.
    /// </returns>
    public static bool HasNameWithAttributeValue(this XmlElementSyntax? element, string attributeValue)
    {
        if (element is null)
        {
            return false;
        }

        var attribute = element.GetNameAttribute();

        return attribute is not null && attribute.Identifier.ToString()
            .Equals(attributeValue, StringComparison.Ordinal);
    }

    /// <summary>
    ///     Retrieves the name attribute from an XML element syntax node.
    /// </summary>
    /// <param name="element">The XML element syntax node from which to retrieve the name attribute.</param>
    /// <returns>
    ///     The XML name attribute syntax node with the name "name", or null if no such attribute is found.
    /// </returns>
    public static XmlNameAttributeSyntax? GetNameAttribute(this XmlElementSyntax element)
    {
        // The name match uses default string equality, which is ordinal for string.Equals with a
        // string argument.
        return element.StartTag.Attributes.OfType<XmlNameAttributeSyntax>()
            .FirstOrDefault(x => x.Name.ToString()
                .Equals("name"));
    }

    /// <summary>
    ///     Determines whether a syntax node should have a param tag in its XML documentation.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>True if the syntax node should have a param tag; otherwise, false.</returns>
    public static bool ShouldHasParamTag(this SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        // Fields and properties never take param tags. Any other non-constructor node, including
        // types and unrelated nodes, is treated as needing them.
        if (node is null or FieldDeclarationSyntax or PropertyDeclarationSyntax)
        {
            return false;
        }

        if (node is not ConstructorDeclarationSyntax constructor)
        {
            return true;
        }

        var type = constructor.FindFirstParent<TypeDeclarationSyntax>();
        // A constructor needs param tags only when its declaring type derives from a type named
        // Attribute.
        var isAttribute = type.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken)
            ?.GetAllBaseTypes()
            .Any(x => x.Name.Equals("Attribute", StringComparison.Ordinal));
        return isAttribute == true;
    }

    /// <summary>
    ///     Determines whether the parent of a syntax node is part of a logical NOT expression.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <returns>True if the parent of the node is a prefix unary expression with a logical NOT operation; otherwise, false.</returns>
    public static bool HasLogicalNotExpression(this SyntaxNode? node)
    {
        var negationNode = node?.Parent as PrefixUnaryExpressionSyntax;
        return negationNode != null && negationNode.IsKind(SyntaxKind.LogicalNotExpression);
    }

    /// <summary>
    ///     Gets the body of a lambda expression within an invocation expression, as a specific type.
    /// </summary>
    /// <typeparam name="TNode">The type of expression expected within the lambda expression.</typeparam>
    /// <param name="invocation">The invocation expression containing the lambda expression.</param>
    /// <returns>
    ///     The lambda expression body as the specified type, or null if it cannot be cast to that type.
    /// </returns>
    public static TNode? GetLambdaArgumentBodyAs<TNode>(this InvocationExpressionSyntax? invocation) where TNode : ExpressionSyntax
    {
        // Only the first argument is inspected, and only when it is an expression-bodied simple
        // lambda.
        var lambda = invocation?.ArgumentList.Arguments.FirstOrDefault()
                ?.Expression as SimpleLambdaExpressionSyntax;

        return lambda?.ExpressionBody as TNode;
    }

    /// <summary>
    ///     Gets method declarations that match the method in terms of parameters.
    /// </summary>
    /// <param name="method">The method syntax node to search for definitions.</param>
    /// <param name="semanticModel">The semantic model for the syntax tree.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>
    ///     An enumerable collection of MethodSymbol definitions that match the specified method,
    ///     or an empty array if no matches are found or if the parent type declaration is null.
    /// </returns>
    [NotNull]
    public static IEnumerable<IMethodSymbol> GetMethodDefinitions(this MethodDeclarationSyntax method, SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var methodSymbol = semanticModel.GetDeclaredSymbol(method, cancellationToken);
        var classDeclaration = method.FindFirstParent<TypeDeclarationSyntax>();
        if (methodSymbol is null || classDeclaration is null)
        {
            return [];
        }

        var typeSymbol = classDeclaration.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken);

        if (typeSymbol is null)
        {
            return [];
        }

        var baseTypes = typeSymbol.GetAllBaseTypes();
        // Overloads are matched by parameter count and simple type names. Namespaces and generic
        // arguments are ignored, so List<int> and List<string> compare as equal.
        var methodDefinitions = baseTypes
            .SelectMany(x => x.GetMembers(methodSymbol.Name))
            .OfType<IMethodSymbol>()
            .Where(x => x.Parameters.Length == methodSymbol.Parameters.Length && GetTypesNames(x.Parameters)
                .SequenceEqual(GetTypesNames(methodSymbol.Parameters)));
        return methodDefinitions.ToArray();
    }

    /// <summary>
    ///     Determines whether a syntax node is an XML element whose start or end tag has the specified name.
    /// </summary>
    /// <param name="node">The syntax node to check.</param>
    /// <param name="tagName">The tag name to check against.</param>
    /// <returns>True if the node is an XML element with the specified tag name; otherwise, false.</returns>
    public static bool IsXmlElementWithName(this SyntaxNode node, string tagName)
    {
        // A match on either the start tag or the end tag is enough, unlike XmlTagHasName, which
        // requires both to match.
        return node is XmlElementSyntax element &&
               (element.StartTag.Name.ToString()
                    .Equals(tagName, StringComparison.Ordinal) ||
                element.EndTag.Name.ToString()
                    .Equals(tagName, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Gets the parameters of a method-like member or of a record's primary constructor.
    /// </summary>
    /// <param name="member">The member declaration syntax to get the parameters from.</param>
    /// <returns>
    ///     An enumerable collection of ParameterSyntax elements, or an empty enumerable if the member has no parameters.
    /// </returns>
    public static IEnumerable<ParameterSyntax> GetMemberParameters(this MemberDeclarationSyntax member) => member switch
    {
        BaseMethodDeclarationSyntax methodDeclaration => methodDeclaration.ParameterList.Parameters,
        RecordDeclarationSyntax recordDeclaration => recordDeclaration.ParameterList?.Parameters ?? Enumerable.Empty<ParameterSyntax>(),
        _ => Enumerable.Empty<ParameterSyntax>()
    };

    private static IEnumerable<string> GetTypesNames(ImmutableArray<IParameterSymbol> parameters) => parameters.Select(x => x.Type.Name);

    private static IEnumerable<INamedTypeSymbol> GetNodeBaseTypes(BaseTypeDeclarationSyntax typeDeclaration, SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        var symbol = semanticModel.GetDeclaredSymbol(typeDeclaration, cancellationToken);
        return symbol?.GetAllBaseTypes() ?? [];
    }

    private static bool IsIdentifierOfTypeName(ExpressionSyntax identifier, string typeName,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var symbol = semanticModel.GetSymbolInfo(identifier, cancellationToken).Symbol;
        var symbolType = symbol?.GetSymbolType();
        if (symbolType is not INamedTypeSymbol typeSymbol)
        {
            return false;
        }

        var allBaseTypes = typeSymbol.GetAllBaseTypes()
            .Append(typeSymbol);

        return allBaseTypes.Any(type => type.Name.Equals(typeName, StringComparison.Ordinal));
    }

    /// <summary>
    ///     Gets XML tag elements with specified names from a syntax node.
    /// </summary>
    /// <param name="node">The syntax node to search for XML tag elements within.</param>
    /// <param name="tagNames">The names of the XML tags to search for.</param>
    /// <returns>
    ///     An enumerable collection of XmlElementSyntax elements that match the specified tag names,
    ///     or an empty enumerable if none are found.
    /// </returns>
    public static IEnumerable<XmlElementSyntax>? GetXmlTagElements(this SyntaxNode node, params string[] tagNames)
    {
        // Only top-level elements of the documentation comment are returned, so nested tags are
        // not searched.
        return (node?.GetDocumentationsXmlNodes()
                .OfType<XmlElementSyntax>()
                .Where(x => tagNames.Any(tagName => x.XmlTagHasName(tagName))))
            ?? [];
    }

    /// <summary>
    ///     Checks if an XML element syntax node has a specific tag name.
    /// </summary>
    /// <param name="element">The XML element syntax to check.</param>
    /// <param name="tagName">The tag name to check against.</param>
    /// <returns>
    ///     True if the XML element has the specified tag name; otherwise, false.
    /// </returns>
    public static bool XmlTagHasName(this XmlElementSyntax element, string tagName) =>
        element.StartTag.Name.ToString()
            .Equals(tagName, StringComparison.Ordinal) &&
        element.EndTag.Name.ToString()
            .Equals(tagName, StringComparison.Ordinal);

    /// <summary>
    ///     Gets the text description from an XML element syntax node.
    /// </summary>
    /// <param name="xmlElement">The XML element syntax from which to extract the text description.</param>
    /// <returns>An aggregated string representing the text description content of the XML element.</returns>
    public static string GetTextDescription(this XmlElementSyntax? xmlElement)
    {
        if (xmlElement is null)
        {
            return string.Empty;
        }

        // Only direct text children are used. Inline elements such as <see/> are dropped from the
        // text, and the "///" line prefixes are removed.
        var descriptions = xmlElement.Content.OfType<XmlTextSyntax>()
            .Select(t => t.TextTokens)
            .Select(x => x.ToString()
                .Replace("///", string.Empty));

        return string.Join(string.Empty, descriptions);
    }

    /// <summary>
    /// Yields the node itself first, then each ancestor, stopping after limit nodes or at the root.
    /// With a limit of 3, a node plus its parent and grandparent are yielded. A limit of zero or
    /// less yields nothing, so FindParents then returns an empty sequence.
    /// </summary>
    private static IEnumerable<SyntaxNode> GetThisAndParents(this SyntaxNode node, int limit)
    {
        while (limit > 0 && node is not null)
        {
            yield return node;
            node = node.Parent;
            limit--;
        }
    }

    /// <summary>
    /// Walks upward only while the predicate holds; the first node that fails it ends the walk and
    /// is not yielded. If the starting node itself fails, the result is empty.
    /// </summary>
    private static IEnumerable<SyntaxNode> GetThisAndParents(this SyntaxNode? node, Func<SyntaxNode, bool>
        untilPredicate)
    {
        while (node is not null && untilPredicate(node))
        {
            yield return node;
            node = node.Parent;
        }
    }

    // Helper function to check a parameter's type
    private static bool ParameterHasType<TType>(this SyntaxNode? parameter, SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        var symbolType = semanticModel.GetNodeTypeSymbol(parameter, cancellationToken);

        // The comparison relies on IsType mapping the CLR type to a symbol. A parameter whose type
        // cannot be resolved gives false.
        return symbolType is not null && semanticModel.IsType(symbolType, typeof(TType));
    }
}
