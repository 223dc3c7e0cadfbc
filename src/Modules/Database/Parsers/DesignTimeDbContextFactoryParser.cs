using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Database.Parsers;

/// <summary>
/// Парсер параметров конструктора для поиска ситуаций, в которых можно заменить
/// IDesignTimeDbContextFactory на IDbContextFactory
/// </summary>
public class DesignTimeDbContextFactoryParser : ISyntaxNodesParser
{
	/// <inheritdoc cref="ISyntaxNodesParser.GetNodes"/>
	public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
	{
		// Collects every matching parameter of the enclosing constructor; outside a constructor
		// nothing is returned.
		var constructorDeclarationSyntax = node.FindFirstParent<ConstructorDeclarationSyntax>();
		if (constructorDeclarationSyntax == null)
		{
			return Enumerable.Empty<SyntaxNode>();	
		}
		
		// DescendantNodes can reach parameters of lambdas inside the constructor body;
		// IsDesiredNode rejects them, since only the constructor's own parameters count.
		return constructorDeclarationSyntax.
												DescendantNodes().
												OfType<ParameterSyntax>().
												Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
	}

	/// <inheritdoc cref="ISyntaxNodesParser.IsDesiredNode"/>
	public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
	{
		if (node is not ParameterSyntax parameterSyntax)
		{
			return false;
		}

		// The parameter, its list and the constructor: a lambda or local function parameter has
		// another parent within these three levels.
		var constructorParent = parameterSyntax.FindFirstParent<ConstructorDeclarationSyntax>(3);
		if (constructorParent == null)
		{
			return false;
		}

		// Constructors marked obsolete are skipped, so MEF-only constructors and kept legacy
		// overloads are not reported.
		if (constructorParent.IsObsolete())
		{
			return false;
		}

		var paramType = semanticModel.GetNodeTypeSymbol(parameterSyntax, cancellationToken);

		// Only the simple type name is compared, so generic arguments and the namespace are
		// ignored.
		return paramType != null && paramType.Name == "IDesignTimeDbContextFactory";
	}
}
