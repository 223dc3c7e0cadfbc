/*
 * Breaks a fluent predicate-builder call chain into operations grouped by property. GetOperations
 * first walks the chain from the outermost call inward to the builder identifier, and discards
 * everything if the chain does not end at a recognised builder. An And call whose simple lambda
 * body has a supported shape is split on && into single conditions. Other calls go to the
 * second-stage factory, and whatever is left is kept under NoChangeKey. Fragments that cannot be
 * translated are rebuilt as standalone And(lambda) calls.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations;
using System.Collections.Generic;
using System.Linq;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations
{
  public class SourceOperationsBuilder
  {
    private readonly IPredicateOperationsBuilderHelper _helper;
    private readonly IEnumerable<IInvocationOperationFactory> _invocationOperations;
    private readonly LogicalOperationFactory _logicalOperation;
    private readonly SecondStageMethodsInvocationOperationsFactory _secondStageMethodsFactory;
    /// <summary>
    /// Used both to recognise And calls and as the method name of rebuilt NoChange operations.
    /// </summary>
    private const string PredicateBuilderAndMethodName = "And";

    public SourceOperationsBuilder(IPredicateOperationsBuilderHelper helper)
    {
      _helper = helper;
      // Order matters: TryCreateInvocationOperation takes the first factory that supports an
      // invocation, so EnumerableOperationFactory wins over InvocationOperationFactory when both
      // match.
      _invocationOperations = new IInvocationOperationFactory[]
      {
        new EnumerableOperationFactory(helper),
        new InvocationOperationFactory(helper)
      };
      _logicalOperation = new LogicalOperationFactory(helper);
      _secondStageMethodsFactory = new SecondStageMethodsInvocationOperationsFactory(helper);
    }

    public SourcePredicateOperations GetOperations(InvocationExpressionSyntax invocation)
    {
      // The list runs outermost call first and ends with the builder identifier, e.g.
      // pb.And(a).Or(b) gives [Or(b), And(a), pb].
      var invocations = SplitInvocationsChain(invocation).ToList();
      var builder = invocations.OfType<IdentifierNameSyntax>().FirstOrDefault();

      if (!invocations.Any() || builder is null)
      {
        return null;
      }

      // Only the invocations become operations. Grouping keeps chain order within each property,
      // and all untranslated pieces collect under NoChangeKey.
      var operations = invocations
        .OfType<InvocationExpressionSyntax>()
        .SelectMany(CreateOperations)
        .GroupBy(x => x.Property)
        .ToDictionary(x => x.Key, x => x.Select(o => o.Operation));

      return new SourcePredicateOperations() { BuilderIdentifier = builder, Operations = operations };
    }

    private IEnumerable<OperationPropertyModel> CreateOperations(InvocationExpressionSyntax invocation)
    {
      ExpressionSyntax invocationLambdaExpression = GetAndInvocationLambdaExpression(invocation);

      if (invocationLambdaExpression is not null)
      {
        return SplitOperations(invocationLambdaExpression);
      }

      // Reached when the call is not And, or when its lambda body has an unsupported shape such as
      // one containing ||.
      var operation = _secondStageMethodsFactory.Create(invocation);

      if (operation != null)
      {
        return [operation];
      }

      var calledMethod = invocation.GetCalledMethod();

      // Keeps the call's method name and original argument list so it can be re-emitted unchanged.
      return [new OperationPropertyModel(SourcePredicateOperations.NoChangeKey, new NoChangeSourceExpressionOperation(calledMethod, invocation.ArgumentList))];
    }

    private ExpressionSyntax GetAndInvocationLambdaExpression(InvocationExpressionSyntax invocation)
    {
      if (!invocation.IsInvokeMethod(PredicateBuilderAndMethodName))
      {
        return null;
      }

      // Only the first argument is inspected, and only a lambda without parentheses around its
      // parameter qualifies: x => ... passes, (x) => ... does not.
      var argumentExpression = invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression;
      var lambdaExpression = argumentExpression as SimpleLambdaExpressionSyntax;

      return lambdaExpression != null ? GetLambdaExpression(lambdaExpression.ExpressionBody) : null;
    }

    private ExpressionSyntax GetLambdaExpression(ExpressionSyntax expression)
    {
      // Accepted bodies are a prefix unary over a member access (!x.IsActive), a bare member
      // access, a binary tree with no || anywhere inside, or a supported invocation. For example,
      // x => x.A > 1 || x.B yields null.
      return expression switch
      {
        PrefixUnaryExpressionSyntax unaryExpression when unaryExpression.Operand is MemberAccessExpressionSyntax => expression,
        MemberAccessExpressionSyntax memberAccessExpression => expression,
        BinaryExpressionSyntax binaryExpression when binaryExpression.DescendantNodesAndSelf().OfType<BinaryExpressionSyntax>().Any(x => x.IsKind(SyntaxKind.LogicalOrExpression)) is false => binaryExpression,
        _ => GetInvocationIfValid(expression)
      };
    }

    private InvocationExpressionSyntax GetInvocationIfValid(CSharpSyntaxNode node)
    {
      var innerExpression = UnwrapUnaryExpression(node);

      return innerExpression is InvocationExpressionSyntax lambdaInvocation
          && _invocationOperations.Any(x => x.IsSupportedInvocation(lambdaInvocation))
          ? lambdaInvocation
          : null;
    }

    private static ExpressionSyntax UnwrapUnaryExpression(CSharpSyntaxNode node)
    {
      // Only a single ! is stripped. Other prefix operators and deeper nesting are returned
      // unchanged, and a node that is not an expression becomes null.
      return node is PrefixUnaryExpressionSyntax unaryExpression && unaryExpression.IsKind(SyntaxKind.LogicalNotExpression)
          ? unaryExpression.Operand
          : node as ExpressionSyntax;
    }

    private IEnumerable<OperationPropertyModel> SplitOperations(CSharpSyntaxNode expression, List<OperationPropertyModel> collection = null)
    {
      // The list is only read by Append, which returns a new sequence. Recursive calls therefore
      // never see each other's items, and the && branches concatenate without duplicates.
      collection ??= [];

      // Only one level of parentheses is removed.
      if (expression is ParenthesizedExpressionSyntax parenthesized)
      {
        expression = parenthesized.Expression;
      }

      if (expression is not BinaryExpressionSyntax binaryExpression)
      {
        return GetNoBinaryOperations(expression, collection);
      }

      var logicalOperationArguments = PredicateBuilderOperationArguments.Create(binaryExpression);

      // Binary expressions other than && or || that give no comparison arguments are kept as
      // NoChange.
      if (logicalOperationArguments is null && !expression.IsKind(SyntaxKind.LogicalAndExpression) && !expression.IsKind(SyntaxKind.LogicalOrExpression))
      {
        return collection.Append(CreateNoChangeExpression(expression));
      }

      // For example, x.A > 1 && x.B < 5 recurses into both sides and yields one operation per
      // comparison, in left-to-right order.
      if (expression.Kind() == SyntaxKind.LogicalAndExpression)
      {
        return SplitOperations(binaryExpression.Left, collection).Concat(SplitOperations(binaryExpression.Right, collection));
      }

      var model = _logicalOperation.Create(binaryExpression, logicalOperationArguments);

      // A null model means the comparison could not be translated, so it is kept as NoChange.
      return collection.Append(model ?? CreateNoChangeExpression(expression));
    }

    private IEnumerable<OperationPropertyModel> GetNoBinaryOperations(CSharpSyntaxNode expression, IEnumerable<OperationPropertyModel> collection)
    {
      var innerExpression = UnwrapUnaryExpression(expression);

      // A member access covers x.IsActive and, after unwrapping, !x.IsActive. An invocation or a
      // remaining prefix unary is tried against the invocation factories using the original node,
      // and a null result from either falls back to NoChange.
      OperationPropertyModel model = innerExpression switch
      {
        MemberAccessExpressionSyntax memberAccessExpression => _logicalOperation.CreateBooleanOperation(memberAccessExpression),
        InvocationExpressionSyntax or PrefixUnaryExpressionSyntax => TryCreateInvocationOperation(expression),
        _ => CreateNoChangeExpression(expression)
      };

      return model == null ? collection.Append(CreateNoChangeExpression(expression)) : collection.Append(model);
    }

    private OperationPropertyModel TryCreateInvocationOperation(CSharpSyntaxNode expression)
    {
      var invocation = GetInvocationIfValid(expression);

      return invocation is not null
          ? _invocationOperations.FirstOrDefault(x => x.IsSupportedInvocation(invocation))?.Create(invocation)
          : null;
    }

    private static OperationPropertyModel CreateNoChangeExpression(SyntaxNode expression)
    {
      // Returns null when no SimpleLambdaExpressionSyntax is found above the fragment, so even the
      // NoChange fallback can be null.
      var lambdaNode = expression.FindFirstParent<SimpleLambdaExpressionSyntax>();

      if (lambdaNode == null)
      {
        return null;
      }

      // Reuses the enclosing lambda's parameter with the fragment as its body: in x => x.A > 1 &&
      // Foo(x), the Foo part becomes And(x => Foo(x)).
      var predicateLambda = lambdaNode.WithExpressionBody(expression as ExpressionSyntax);
      // Starting from an empty argument list means Add yields exactly one argument, the rebuilt
      // lambda.
      var args = SyntaxFactory.ArgumentList().Arguments;
      var builderArguments = SyntaxFactory.ArgumentList(args.Add(SyntaxFactory.Argument(predicateLambda)));

      return new OperationPropertyModel(SourcePredicateOperations.NoChangeKey, new NoChangeSourceExpressionOperation(PredicateBuilderAndMethodName, builderArguments));
    }

    private IEnumerable<SyntaxNode> SplitInvocationsChain(InvocationExpressionSyntax invocation, IEnumerable<SyntaxNode> collections = null)
    {
      if (invocation is null)
      {
        return Enumerable.Empty<SyntaxNode>();
      }

      collections ??= [];

      collections = collections.Append(invocation);

      // A call not made through member access, such as a bare Foo(), ends the walk with an empty
      // result and drops the calls already collected.
      if (invocation.Expression is not MemberAccessExpressionSyntax invocationExpression)
      {
        return Enumerable.Empty<SyntaxNode>();
      }

      var expression = invocationExpression.Expression;

      // The walk succeeds only at an identifier the helper recognises as a predicate builder. A
      // member access on an invocation, as in a().B.C(), or a direct invocation continues the
      // walk; anything else returns empty.
      return expression switch
      {
        IdentifierNameSyntax identifier when _helper.IsPredicateBuilder(identifier) => collections.Append(identifier),
        MemberAccessExpressionSyntax and { Expression: InvocationExpressionSyntax invocationExpressionSyntax } => SplitInvocationsChain(invocationExpressionSyntax, collections),
        InvocationExpressionSyntax expressionSyntax => SplitInvocationsChain(expressionSyntax, collections),
        _ => Enumerable.Empty<SyntaxNode>()
      };
    }
  }
}
