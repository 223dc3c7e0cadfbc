/*
 * Fills the DefineValidation method of a validator class with FluentValidation rules built from
 * the members of the model it validates. GetChangedDocumentAsync takes the model symbol from the
 * symbol finder and finds the method by name. It builds one rule that the model itself is not
 * null, then rules for each member, chosen by the member's type. The method body is replaced
 * wholesale, so any statements already in it are lost. The document is returned unchanged when
 * there is no model, no DefineValidation method or no validated members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Validators.CodeActions
{
    public class AddValidatorRulesInDefineValidationMethodCodeAction : CodeAction
    {
        private const string ValidationMethodName = "DefineValidation";

        private const string IsInEnumMethodName = "IsInEnum";

        private const string NotEqualMethodName = "NotEqual";
        private const string GuidEmptyArgumentExpression = "Guid.Empty";
        private const string DateOnlyArgumentExpression = "DateOnly.MinValue";
        private const string NotEmptyMethodName = "NotEmpty";
        private const string ToDoClassCreationArgument = "new TODO()";
        private const string SetValidatorMethodName = "SetValidator";

        private const string DateOnlyTypeName = "DateOnly";

        private const string ToDoKeyword = "TODO";

        /// <summary>
        /// The single parameter name shared by every generated lambda, as in x =&gt; x.Name.
        /// </summary>
        private const string LambdaParameterName = "x";

        private const string NotNullMethodName = "NotNull";
        private const string OverridePropertyNameMethodName = "OverridePropertyName";
        private const string RuleForMethodName = "RuleFor";
        private const string RuleForEachMethodName = "RuleForEach";
        private readonly Document _document;
        private readonly ClassDeclarationSyntax _classDeclaration;
        private readonly INorradorSymbolFinder _symbolFinder;

        public override string Title { get; }

        /// <summary>
        /// Using the title as the key groups actions with the same title together for fix-all.
        /// </summary>
        public override string EquivalenceKey => Title;

        public AddValidatorRulesInDefineValidationMethodCodeAction(Document document, ClassDeclarationSyntax classDeclaration,
            INorradorSymbolFinder symbolFinder, string title)
        {
            _document = document;
            _classDeclaration = classDeclaration;
            _symbolFinder = symbolFinder;

            Title = title;
        }

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken)
                .ConfigureAwait(false);

            // Only the first symbol the finder returns is used as the model.
            var validatingModel = _symbolFinder.GetSymbols(_classDeclaration, semanticModel, cancellationToken)
                .FirstOrDefault();

            if (validatingModel == null)
                return _document;

            // The search includes nested types, so the first method named DefineValidation in
            // document order is the one rewritten.
            var defineMethod = _classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>()
                .FirstOrDefault(x => x.Identifier.ValueText.Equals(ValidationMethodName, StringComparison.Ordinal));

            var validatingMembers = validatingModel.GetValidatedDataMembers().ToList();

            if (validatingMembers.IsNullOrEmpty() || defineMethod == null)
                return _document;

            // The model rule comes first, then member rules in member order. For a model Order
            // with Guid Id and string Name, this gives RuleFor(x =>
            // x).NotNull().OverridePropertyName(nameof(Order)); RuleFor(x =>
            // x.Id).NotEqual(Guid.Empty); RuleFor(x => x.Name).NotEmpty();
            var statements = validatingMembers
                .SelectMany(x => CreateValidationStatementsForMember(x, semanticModel))
                .Prepend(CreateModelValidationInvocation(validatingModel.Name))
                .ToList();


            // An expression body, such as a throw, gives way to the block with the rules.
            var changedMethod = defineMethod.WithExpressionBody(null).WithSemicolonToken(default)
                .WithBody(SyntaxFactory.Block(statements));
            var document = await _document.ReplaceNode(defineMethod, changedMethod,
                cancellationToken).ConfigureAwait(false);

            // The generated RuleFor, NotEmpty and similar calls come from FluentValidation, so its
            // using is added when it is absent.
            return await document.AddUsingsIfNotExist(cancellationToken, "FluentValidation").ConfigureAwait(false);
        }

        private static IEnumerable<StatementSyntax> CreateValidationStatementsForMember(
            ISymbol member, SemanticModel semanticModel)
        {
            var symbolType = member.GetSymbolType();

            // Arrays and generic collections get two statements, one for the collection and one
            // for its elements, instead of the single rule below.
            if (symbolType is IArrayTypeSymbol || symbolType.IsGenericCollection())
                return CreateValidationStatementsForCollection(member, symbolType, semanticModel);

            var ruleForCall = GetRuleForInvocation(GetLambdaMemberAccessExpression(member.Name), RuleForMethodName);

            var validationMethod = GetValidationMethod(ruleForCall, symbolType, semanticModel);

            return validationMethod == null
                ? Enumerable.Empty<StatementSyntax>()
                : new[]
                {
                    SyntaxFactory.ExpressionStatement(validationMethod)
                };
        }

        private static IEnumerable<StatementSyntax> CreateValidationStatementsForCollection(ISymbol member,
            ITypeSymbol symbolType, SemanticModel semanticModel)
        {
            var memberAccessExpression = GetLambdaMemberAccessExpression(member.Name);

            var ruleForEachCall = GetRuleForInvocation(memberAccessExpression, RuleForEachMethodName);

            var collectionEntityType = symbolType.GetCollectionEntityType();

            return new[]
                {
                    GetRuleForInvocation(memberAccessExpression, RuleForMethodName)
                        .AddInvocation(NotEmptyMethodName, Enumerable.Empty<ArgumentSyntax>()),
                    GetValidationMethod(ruleForEachCall, collectionEntityType, semanticModel)
                }
                .Select(SyntaxFactory.ExpressionStatement);
        }

        /// <summary>
        /// Produces RuleFor(x =&gt; x).NotNull().OverridePropertyName(nameof(Model)), using the
        /// model symbol's simple name inside nameof.
        /// </summary>
        private static StatementSyntax CreateModelValidationInvocation(string modelName)
        {
            var invocationStatement = GetRuleForInvocation(SyntaxFactory.IdentifierName(LambdaParameterName), RuleForMethodName)
                .AddInvocation(NotNullMethodName, Enumerable.Empty<ArgumentSyntax>());

            return SyntaxFactory.ExpressionStatement(
                CreateValidationInvocation(invocationStatement, OverridePropertyNameMethodName, $"nameof({modelName})"));
        }

        private static InvocationExpressionSyntax GetValidationMethod(
            InvocationExpressionSyntax ruleForInvocation, ITypeSymbol typeSymbol, SemanticModel semanticModel)
        {
            if (typeSymbol == null)
                return ruleForInvocation.AddInvocation(ToDoKeyword, Enumerable.Empty<ArgumentSyntax>());

            if (typeSymbol.TypeKind == TypeKind.Enum)
                return ruleForInvocation.AddInvocation(IsInEnumMethodName, Enumerable.Empty<ArgumentSyntax>());

            // Matches by simple name, so any type named DateOnly is treated the same, whatever its
            // namespace.
            if (typeSymbol.Name.Equals(DateOnlyTypeName))
                return CreateValidationInvocation(ruleForInvocation, NotEqualMethodName, DateOnlyArgumentExpression);

            if (semanticModel.IsTypeOf<Guid>(typeSymbol))
                return CreateValidationInvocation(ruleForInvocation, NotEqualMethodName, GuidEmptyArgumentExpression);

            if (semanticModel.IsTypeOf<string>(typeSymbol))
                return ruleForInvocation.AddInvocation(NotEmptyMethodName, Enumerable.Empty<ArgumentSyntax>());

            return typeSymbol.TypeKind == TypeKind.Class
                ? CreateValidationInvocation(ruleForInvocation, SetValidatorMethodName, ToDoClassCreationArgument)
                : ruleForInvocation.AddInvocation(ToDoKeyword, Enumerable.Empty<ArgumentSyntax>());
        }

        private static MemberAccessExpressionSyntax GetLambdaMemberAccessExpression(string symbolName) =>
            SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
                SyntaxFactory.IdentifierName(LambdaParameterName),
                SyntaxFactory.IdentifierName(symbolName));

        /// <summary>
        /// The argument text is parsed as an expression, so "Guid.Empty" or "nameof(Order)" is
        /// emitted as code, not as a string literal.
        /// </summary>
        private static InvocationExpressionSyntax CreateValidationInvocation(ExpressionSyntax invocation, string methodName,
            string argumentExpression) => invocation
            .AddInvocation(methodName, new[] { SyntaxFactory.Argument(SyntaxFactory.ParseExpression(argumentExpression)) });

        /// <summary>
        /// Builds RuleFor(x =&gt; body) or RuleForEach(x =&gt; body). The body is the member
        /// access, or the bare parameter x for the model rule.
        /// </summary>
        private static InvocationExpressionSyntax GetRuleForInvocation(ExpressionSyntax lambdaExpression, string ruleForMethodName) =>
            SyntaxFactory.InvocationExpression(SyntaxFactory.IdentifierName(ruleForMethodName))
                .WithArgumentList(SyntaxFactory.ArgumentList(SyntaxFactory.SingletonSeparatedList(SyntaxFactory.Argument(
                    SyntaxFactory.SimpleLambdaExpression(SyntaxFactory.Parameter(SyntaxFactory.Identifier(LambdaParameterName)))
                        .WithExpressionBody(lambdaExpression)))));
    }
}
