/*
 * Reports properties of domain models that have a set accessor without the private modifier,
 * leaving classes, nested members and the domain model check to the base member parser.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.DDD.Parsers.Abstractions;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.DDD.Parsers
{
    /// <summary>
    /// Ищет свойства DDD-модели, принимающие значения параметров
    /// </summary>
    public class DomainModelsPropertyAccessorsParser : AbstractDomainModelMemberParser<PropertyDeclarationSyntax>
    {
        /// <inheritdoc />
        protected override bool IsDesiredDomainModelMember(PropertyDeclarationSyntax member, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Examples: `{ get; set; }` and `{ get; protected set; }` are reported, while `{ get;
            // private set; }`, `=> 5` and `{ get; init; }` are not, because an init accessor is
            // not a SetAccessorDeclaration.
            return member.ExpressionBody == null && 
                member.AccessorList != null && 
                member.AccessorList
                .Accessors
                .Any(accessor => accessor.IsKind(SyntaxKind.SetAccessorDeclaration) && !accessor.Modifiers.Any(SyntaxKind.PrivateKeyword));
        }
    }
}
