/*
 * Combines the rules a candidate base type must satisfy before the parameter's type can be
 * narrowed to it. Check builds seven conditions from one CheckTypeArguments bundle and passes only
 * if all of them hold. The conditions cover object creations in the class, the member's
 * accessibility, accesses through the member in the class and through the parameter in the
 * constructor, the constructor initializer, invocations that pass the member, and generic type
 * arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Models;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Conditions
{
    public class DependencyInjectionConditions : AbstractCondition
    {
        private readonly CheckTypeArguments _arguments;

        public DependencyInjectionConditions(CheckTypeArguments arguments,
            SemanticModel semanticModel,
            CancellationToken cancellationToken) : base(semanticModel, cancellationToken) => _arguments = arguments;

        public override bool Check()
        {
            // Without a base type there is nothing to narrow to, so the candidate is rejected.
            if (_arguments.BaseType == null)
                return false;

            var conditions = new List<AbstractCondition>
            {
                new ObjectCreationCondition(_arguments.BaseType.Name,
                    _arguments.ClassDeclaration,
                    Model,
                    Token),
                new AccessibilityCondition(_arguments.DeclarationSymbol, Model, Token),
                new BaseTypeAccessCondition(_arguments.BaseType,
                    _arguments.ClassDeclaration,
                    _arguments.DeclarationSymbol?.Name,
                    Model,
                    Token),
                new BaseTypeAccessCondition(_arguments.BaseType,
                    _arguments.Constructor,
                    _arguments.Parameter.Identifier.ValueText,
                    Model,
                    Token),
                new ConstructorInitializerCondition(_arguments.Constructor, _arguments.BaseType.Name, Model, Token),
                new InvocationsArgumentsCondition(_arguments.ClassDeclaration,
                    _arguments.DeclarationSymbol,
                    _arguments.BaseType.Name,
                    Model,
                    Token),
                new GenericTypeCondition(_arguments.TypeSymbol, _arguments.BaseType, Model, Token)
            };

            // All stops at the first failing condition, so the later conditions run only when the
            // earlier ones pass. Building the list only stores references.
            return conditions.All(x => x.Check());
        }
    }
}
