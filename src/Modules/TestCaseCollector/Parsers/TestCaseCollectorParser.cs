/*
 * Flags public, non-static, non-abstract classes that have at least one async method and that
 * neither carry the GenerateTestCaseCollector attribute nor take an ITestCaseCollector through a
 * field or a constructor parameter. Controllers are skipped, as are classes with a base type whose
 * name starts with Attribute or IValidator. The syntax-only checks run before the semantic model
 * is asked for the class symbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.TestCaseCollector.Parsers
{
    public partial class TestCaseCollectorParser : ISyntaxNodesParser
    {
        /// <summary>
        /// These are matched as ordinal prefixes, so a base named AttributeBase is skipped too. A
        /// generic IValidator&lt;T&gt; has the Name IValidator and also matches.
        /// </summary>
        private readonly string[] _ignoredBaseClassNames = {"Attribute", "IValidator"};

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not ClassDeclarationSyntax classDeclaration || classDeclaration.HasAttributeName("GenerateTestCaseCollector") ||
                HasInjectedTestCaseCollector(classDeclaration))
                return false;

            if (!HasValidModifiers(classDeclaration) || classDeclaration.IsController(semanticModel, cancellationToken))
                return false;

            var symbol = semanticModel.GetDeclaredSymbol(classDeclaration, cancellationToken);
            if (symbol is null) return false;

            var baseTypes = symbol.GetAllBaseTypes(true, true);
            if (_ignoredBaseClassNames.Any(name =>
                    baseTypes.Any(type => type.Name.StartsWith(name, StringComparison.Ordinal))))
                return false;

            // DescendantNodes also reaches methods of nested classes, so one async method in a
            // nested type is enough.
            return classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>()
                .Any(method => method.IsAsync(semanticModel, cancellationToken));
        }

        /// <summary>
        /// A public class that is neither static nor abstract, so it can be created for tests.
        /// </summary>
        private static bool HasValidModifiers(ClassDeclarationSyntax declaration) =>
            declaration.HasAnyModifiers(SyntaxKind.PublicKeyword) &&
            !declaration.HasAnyModifiers(SyntaxKind.StaticKeyword, SyntaxKind.AbstractKeyword);

        /// <summary>
        /// Fields anywhere under the class count, including those in nested types. Parameters count
        /// when FindFirstParent, given a limit of 3, finds a constructor above them, and a
        /// constructor parameter sits under its parameter list, which sits directly under the
        /// constructor.
        /// </summary>
        private static bool HasInjectedTestCaseCollector(SyntaxNode classDeclaration) => classDeclaration.DescendantNodes()
            .Where(x => x is FieldDeclarationSyntax ||
                        x is ParameterSyntax param && param.FindFirstParent<ConstructorDeclarationSyntax>(3) is not null)
            .Any(x => x.HasTypeName("ITestCaseCollector", false));
    }
}
