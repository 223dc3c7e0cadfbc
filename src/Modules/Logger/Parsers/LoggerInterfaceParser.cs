/*
 * Finds constructor parameters whose type is a Serilog ILogger. GetNodes walks the given node and
 * its descendants, takes every constructor's parameters and keeps those that IsDesiredNode
 * accepts; a null node gives null rather than an empty sequence. A parameter qualifies only inside
 * a constructor within a class, when its type passes the base logger check fixed to Serilog, and
 * when the constructor initializer does not forward that logger type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.Logger.Parsers.Enums;

namespace Norrador.Core.Analyzers.Modules.Logger.Parsers
{
    /// <inheritdoc cref="LoggerParserBase" />
    public class LoggerInterfaceParser : LoggerParserBase, ISyntaxNodesParser
    {
        /// <inheritdoc />
        public LoggerInterfaceParser()
            : base(LoggerInterfaceType.Serilog)
        {
        }

        #region Public methods

        /// <inheritdoc />
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => node?.DescendantNodesAndSelf()
                    .OfType<ConstructorDeclarationSyntax>()
                    .SelectMany(x => x.ParameterList.Parameters)
                    .Where(x => IsDesiredNode(x, semanticModel, cancellationToken));

        /// <inheritdoc />
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (!(node is ParameterSyntax parameterSyntax))
                return false;

            // The constructor is looked up with a depth limit of 3, while the enclosing class may
            // sit at any depth, so an ordinary method parameter finds no constructor and fails
            // below.
            var constructorNode = parameterSyntax.FindFirstParent<ConstructorDeclarationSyntax>(3);
            var parentClassDeclarationSyntax = constructorNode?.FindFirstParent<ClassDeclarationSyntax>(int.MaxValue);

            if (constructorNode is null || parentClassDeclarationSyntax is null)
                return false;

            var typeSymbol = semanticModel.GetNodeTypeSymbol(parameterSyntax, cancellationToken);
            if (typeSymbol is null)
                return false;

            // Example: for Foo(ILogger log) : base(log), the logger is handed on to the base
            // constructor, so this parameter is not reported.
            return IsValidLogger(typeSymbol) &&
                   !LoggerPassedToBaseInitializer(constructorNode, typeSymbol.Name, semanticModel, cancellationToken);
        }

        private static bool LoggerPassedToBaseInitializer(SyntaxNode constructor, string typeName,
                                                          SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // A constructor with no : base(...) or : this(...) initializer never counts as
            // forwarding the logger.
            var constructorInitializerSyntax = constructor.FindDown<ConstructorInitializerSyntax>();
            if (constructorInitializerSyntax is null)
                return false;

            // An initializer that does not resolve to a method symbol counts as not forwarding.
            var symbol = semanticModel.GetSymbolInfo(constructorInitializerSyntax, cancellationToken).Symbol;
            return symbol is IMethodSymbol methodSymbol
                   && methodSymbol.MethodCallPassArgumentType(typeName);
        }

        #endregion
    }
}
