/*
 * Checks that each use of a named instance inside a syntax scope touches only members the
 * candidate base type offers. Check collects access expressions for the name with
 * FindAccessExpressions. DeclaredInParents then reduces each expression to its member name and
 * looks that name up on the base type or through IsExtensionsMethodOfType. The parser runs this
 * check twice: once for the member across the class and once for the parameter across the
 * constructor.
 */
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class BaseTypeAccessCondition : AbstractCondition
    {
        private readonly INamespaceOrTypeSymbol _baseSymbol;
        private readonly string? _instanceName;
        private readonly SyntaxNode _scope;

        public BaseTypeAccessCondition(INamespaceOrTypeSymbol baseSymbol,
            SyntaxNode scope,
            string? instanceName,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken)
        {
            _baseSymbol = baseSymbol;
            _scope = scope;
            _instanceName = instanceName;
        }

        public override bool Check()
        {
            // A null or empty name leaves nothing to check, for example when no member symbol was
            // found.
            if (string.IsNullOrEmpty(_instanceName))
                return true;

            var expressions = _scope.FindAccessExpressions(_instanceName).ToList();

            return !expressions.Any() || expressions.All(DeclaredInParents);
        }

        private bool DeclaredInParents(ExpressionSyntax expression)
        {
            // Member access checks the accessed name; conditional access checks the first member
            // bound after the "?", and anything else fails.
            var identifierNode = expression switch
            {
                MemberAccessExpressionSyntax m => m.Name,
                ConditionalAccessExpressionSyntax c => c.WhenNotNull.DescendantNodesAndSelf().OfType<MemberBindingExpressionSyntax>().FirstOrDefault()?.Name,
                _ => null,
            };
            if (identifierNode == null)
                return false;

            // GetMembers by name matches only members declared on that type itself. So for
            // _repo.Save() with base IRepository, Save must be declared on IRepository or be an
            // extension method for it.
            return _baseSymbol.GetMembers(identifierNode.Identifier.ValueText).Any() ||
                   expression.IsExtensionsMethodOfType(_baseSymbol.Name, Model, Token);
        }
    }
}
