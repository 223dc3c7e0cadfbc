/*
 * Rewrites a compilation unit so that a named type receives an object through its constructor and
 * stores it in a private readonly field. First it either creates a constructor or adds a parameter
 * to the existing one with the most parameters. Then it inserts the field before the type's first
 * constructor. Syntax trees are immutable, so each step looks the type up again by name in the
 * unit it is given. The parameter name is the object name with underscores removed; for example,
 * _repository becomes repository.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Services
{
	public class ObjectInjectionService
	{
		private readonly CompilationUnitSyntax _unit;
		private readonly string _typeName;
		private readonly string _objectTypeName;
		private readonly string _objectName;
		private readonly string _summaryText;

		public ObjectInjectionService(CompilationUnitSyntax unit,
			string typeName,
			string objectTypeName,
			string objectName,
			string summaryText)
		{
			_unit = unit;
			_typeName = typeName;
			_objectTypeName = objectTypeName;
			_objectName = objectName;
			_summaryText = summaryText;
		}

		public CompilationUnitSyntax Inject()
		{
			// The constructor step must run first, so the field step can find a constructor
			// created here.
			var unit = CheckConstructor(_unit);
			unit = AddPrivateReadonlyField(unit);
			return unit;
		}

		private CompilationUnitSyntax AddPrivateReadonlyField(CompilationUnitSyntax unit)
		{
			// Picks the first type in document order whose identifier equals _typeName.
			var typeDeclaration = unit.DescendantNodes().OfType<BaseTypeDeclarationSyntax>().FirstOrDefault(x => x.Identifier.ValueText.Equals(_typeName));
			// Only direct members are searched. The field goes before the first constructor in
			// source order, which may not be the constructor that received the parameter.
			var constructor = typeDeclaration?.ChildNodes().OfType<ConstructorDeclarationSyntax>().FirstOrDefault();
			if (constructor == null)
			{
				return unit;
			}

			var newField = SyntaxFactoryHelper.PrivateReadonlyField(_objectTypeName, _objectName, _summaryText);
			return unit.InsertNodesBefore(constructor, new[] { newField });
		}


		private CompilationUnitSyntax CheckConstructor(CompilationUnitSyntax unit)
		{
			var typeDeclaration =
				unit.DescendantNodes().OfType<BaseTypeDeclarationSyntax>().FirstOrDefault(x => x.Identifier.ValueText.Equals(_typeName));
			var constructors = typeDeclaration?.ChildNodes().OfType<ConstructorDeclarationSyntax>().ToList();
			// If the type has no constructors, one is created. Otherwise a parameter is added to
			// an existing constructor.
			return constructors == null || !constructors.Any() ? AddConstructor(unit, typeDeclaration) : AddConstructorParameter(unit, constructors);
		}

		private CompilationUnitSyntax AddConstructor(
			CompilationUnitSyntax unit,
			BaseTypeDeclarationSyntax typeDeclaration)
		{
			var constructor = SyntaxFactoryHelper.Constructor(typeDeclaration.Identifier.ValueText, _objectName.Replace("_", string.Empty), _objectTypeName, _objectName);
			// Only the type's own methods count; methods of nested types are not included.
			var methodDeclarations = typeDeclaration.ChildNodes().OfType<MethodDeclarationSyntax>().ToList();
			// A new constructor goes above the type's own first method. With no methods it goes
			// after its last field or property; members of nested types are not counted. With
			// neither, the unit is returned unchanged, and AddPrivateReadonlyField then finds no
			// constructor either.
			if (methodDeclarations.Any())
			{
				return unit.InsertNodesBefore(methodDeclarations.First(), new[] { constructor });
			}

			var fieldsAndProperties = typeDeclaration.ChildNodes().Where(x => x is FieldDeclarationSyntax || x is PropertyDeclarationSyntax).ToList();
			return fieldsAndProperties.Any() ? unit.InsertNodesAfter(fieldsAndProperties.Last(), new[] { constructor }) : unit;
		}

		private CompilationUnitSyntax AddConstructorParameter(CompilationUnitSyntax unit, IEnumerable<ConstructorDeclarationSyntax> constructors)
		{
			// OrderByDescending is stable, so ties go to the constructor that appears first. For
			// example, with constructors taking 0 and 2 parameters, the 2-parameter one is chosen.
			var selectedConstructor = constructors.OrderByDescending(x => x.ParameterList.Parameters.Count).First();
			var newConstructor = SyntaxFactoryHelper.AddConstructorParameter(selectedConstructor, _objectTypeName, _objectName.Replace("_", string.Empty), _objectName);
			return unit.ReplaceNode(selectedConstructor, newConstructor);
		}
	}
}
