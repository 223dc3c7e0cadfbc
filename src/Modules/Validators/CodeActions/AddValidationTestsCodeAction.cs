/*
 * Offers a fix that writes two xUnit tests for a validator held in a field or property and inserts
 * them right after that member. GetChangedDocumentAsync resolves the member's symbol, then its
 * validator base type, then that type's first type argument as the model, then the model's
 * validated members. The two test bodies are built as statement text and parsed by
 * GeneratedSourceService. Each parsed method gets its leading trivia cleared and a Fact attribute
 * before it is inserted. The FluentValidation.TestHelper, Xunit and System usings are then added.
 * Whenever a step cannot be resolved, the original document is returned unchanged.
 */
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;
using Norrador.Core.CodeGenerator;

namespace Norrador.Core.Analyzers.Modules.Validators.CodeActions;

public class AddValidationTestsCodeAction : CodeAction
{
    private readonly Document _document;
    /// <summary>
    /// The reported field or property declaration: it is the insertion anchor for the tests and the
    /// source of the validator name used inside them.
    /// </summary>
    private readonly SyntaxNode _node;

    public override string Title { get; }
    /// <summary>
    /// Reusing the title as the key makes every instance of this action count as equivalent when
    /// fixes are grouped.
    /// </summary>
    public override string EquivalenceKey => Title;

    public AddValidationTestsCodeAction(Document document, SyntaxNode node, string title)
    {
        _document = document;
        _node = node;
        Title = title;
    }

    protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
    {
        var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
        var unit = await _document.GetCompilationUnit(cancellationToken).ConfigureAwait(false);
        if (semanticModel == null || unit == null)
        {
            return _document;
        }

        // For a field, GetVariable swaps in the first variable declarator, because the field
        // declaration itself yields no declared symbol.
        var nodeSymbol = semanticModel.GetDeclaredSymbol(GetVariable(_node), cancellationToken);
        var baseValidator = nodeSymbol?.GetSymbolType()?.GetBaseValidator();
        var validatingModel = baseValidator?.GetTypeArguments().FirstOrDefault();
        var validatingMembers = validatingModel?.GetValidatedDataMembers().ToList();
        // A model with no validated members would give tests with no assertions, so the document
        // is left as it is.
        if (validatingModel == null || !validatingMembers!.Any())
        {
            return _document;
        }

        var generatedMethods =
            await CreateGeneratedMethods(validatingModel, validatingMembers!, semanticModel, cancellationToken).ConfigureAwait(false);
        if (!generatedMethods.Any())
        {
            return _document;
        }

        return await GetChangedDocument(unit, generatedMethods, cancellationToken).ConfigureAwait(false);
    }

    private async Task<Document> GetChangedDocument(CompilationUnitSyntax unit, IEnumerable<MethodDeclarationSyntax> generatedMethods,
        CancellationToken cancellationToken)
    {
        // The methods become siblings that follow _node inside its containing type; _node must
        // belong to this unit or the insertion cannot find it.
        var documentWithNodeAdded = await _document
            .ReplaceNode(unit, unit.InsertNodesAfter(_node, generatedMethods), cancellationToken)
            .ConfigureAwait(false);

        return await documentWithNodeAdded
            .AddUsingsIfNotExist(cancellationToken, "FluentValidation.TestHelper", "Xunit", "System")
            .ConfigureAwait(false);
    }

    private async Task<List<MethodDeclarationSyntax>> CreateGeneratedMethods(ISymbol validatingModel, IEnumerable<ISymbol> validatingMembers,
        SemanticModel semanticModel,
        CancellationToken cancellationToken)
    {
        var factAttribute = CreateFactAttribute();
        // Materialises the members once so both generators can enumerate them without re-running
        // the query.
        var members = validatingMembers as ISymbol[] ?? validatingMembers.ToArray();
        var generatedMethods = new[]
        {
            await CreateDefaultInitCheckMethod(validatingModel, members, cancellationToken).ConfigureAwait(false),
            await CreateDefaultValuesInitCheckMethod(validatingModel, members, semanticModel, cancellationToken).ConfigureAwait(false)
        };

        // A generator that could not parse its text returns null and is dropped here.
        // WithAttributeLists replaces any attribute lists with the single Fact list.
        return generatedMethods
            .Where(x => x != null)
            .Select(x => x!.WithLeadingTrivia(Enumerable.Empty<SyntaxTrivia>()).WithAttributeLists(factAttribute))
            .ToList();
    }

    private static SyntaxList<AttributeListSyntax> CreateFactAttribute()
    {
        // Builds a Fact attribute with a DisplayName argument.
        return SyntaxFactoryHelper.CreateAttribute("Fact", "DisplayName", string.Empty);
    }

    private async Task<MethodDeclarationSyntax?> CreateDefaultValuesInitCheckMethod(ISymbol model, IEnumerable<ISymbol> members,
        SemanticModel semanticModel, CancellationToken cancellationToken)
    {
        var membersArray = members.ToArray();
        // For a model Person with members Name and Age, this emits "var model = new Person()",
        // then "{", one "Name = <default>," line per member and "};". It then calls TestValidate
        // on the validator member and asserts an error for x.Name and for x.Age.
        var method = MethodDefinition.Create("void", "check_init_when_default_values_set", string.Empty)
            .AddStatement("// Arrange")
            .AddStatement($"var model = new {model.Name}()")
            .AddStatement("{")
            .AddStatements(membersArray
                .Select(member => $"\t{member.Name} = {TypeValueMapper.GetDefaultValueForType(member.GetSymbolType(), semanticModel)},")
                .ToArray())
            .AddStatement("};")
            .AddEmptyStatement()
            .AddStatement("// Act")
            .AddStatement($"var result = {GetValidatorName(_node)}.TestValidate(model);")
            .AddEmptyStatement()
            .AddStatement("// Assert")
            .AddStatements(membersArray.Select(member => $"result.ShouldHaveValidationErrorFor(x => x.{member.Name});").ToArray());

        return await GeneratedSourceService.GetMethodDeclaration(method, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Expects each validated member to report an error on a model built by its parameterless
    /// constructor, with no properties set.
    /// </summary>
    private async Task<MethodDeclarationSyntax?> CreateDefaultInitCheckMethod(ISymbol model, IEnumerable<ISymbol> members, CancellationToken cancellationToken)
    {
        var method = MethodDefinition.Create("void", "check_default_init", string.Empty)
            .AddStatement("// Arrange")
            .AddStatement($"var model = new {model.Name}();")
            .AddEmptyStatement()
            .AddStatement("// Act")
            .AddStatement($"var result = {GetValidatorName(_node)}.TestValidate(model);")
            .AddEmptyStatement()
            .AddStatement("// Assert")
            .AddStatements(members.Select(member => $"result.ShouldHaveValidationErrorFor(x => x.{member.Name});").ToArray());

        return await GeneratedSourceService.GetMethodDeclaration(method, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// A field gives its first declarator's name and a property gives its identifier; any other
    /// node, or an empty name, falls back to "_validator".
    /// </summary>
    private static string GetValidatorName(SyntaxNode node)
    {
        var value = node switch
        {
            FieldDeclarationSyntax fieldDeclaration => fieldDeclaration.Declaration.Variables.FirstOrDefault()?.Identifier.ValueText,
            PropertyDeclarationSyntax propertyDeclaration => propertyDeclaration.Identifier.ValueText,
            _ => null
        };

        return string.IsNullOrEmpty(value) ? "_validator" : value!;
    }

    /// <summary>
    /// Maps a field declaration to its first declarator so GetDeclaredSymbol can return a symbol;
    /// any other node is passed through as is.
    /// </summary>
    private static SyntaxNode GetVariable(SyntaxNode node)
    {
        return node is FieldDeclarationSyntax fieldDeclaration ? fieldDeclaration.Declaration.Variables.FirstOrDefault()! : node;
    }
}
