/*
 * Each class models one condition from a predicate builder's source lambda: operand text in Value,
 * plus the name of the lambda parameter it was written against. Each concrete subclass only fixes
 * the ExpressionOperationType it reports. The BeFalse, BeNull and BeTrue variants take no operand
 * and pass string.Empty as Value, while the others keep the operand text they were built with.
 * Value is fixed at construction, but TranslatedToDestination (starting false) and
 * LambdaArgumentName can be set afterwards.
 */
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
  public abstract class BaseSourceExpressionOperation(string value, string lambdaArgumentName)
  {
    public string Value { get; } = value;
    public bool TranslatedToDestination { get; set; } = false;
    /// <summary>
    /// Settable after construction, unlike Value, so the parameter name can be replaced without
    /// rebuilding the operation.
    /// </summary>
    public string LambdaArgumentName { get; set; } = lambdaArgumentName;

    /// <summary>
    /// Each concrete class returns one constant here, so callers can switch on Type instead of
    /// testing the runtime class.
    /// </summary>
    public abstract ExpressionOperationType Type { get; }
  }

  /// <summary>
  /// Passes string.Empty as Value, as BeNull and BeTrue do, because these kinds take no operand
  /// argument.
  /// </summary>
  public class BeFalseSourceExpressionOperation(string lambdaArgumentName)
      : BaseSourceExpressionOperation(string.Empty, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.BeFalse;
  }

  public class BeNullSourceExpressionOperation(string lambdaArgumentName)
      : BaseSourceExpressionOperation(string.Empty, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.BeNull;
  }

  public class BeTrueSourceExpressionOperation(string lambdaArgumentName)
      : BaseSourceExpressionOperation(string.Empty, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.BeTrue;
  }

  /// <summary>
  /// ContainsIn and Contains report distinct kinds even though both keep their operand text in
  /// Value.
  /// </summary>
  public class ContainsInSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.ContainsIn;
  }

  public class ContainsSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.Contains;
  }

  public class EndsWithSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.EndsWith;
  }

  public class EqualsSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.Equals;
  }

  public class GreaterThanOrEqualsSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.GreaterThanOrEquals;
  }

  public class GreaterThanSourceExpressionOperation(string value, string lambdaArgumentName)
      : BaseSourceExpressionOperation(value, lambdaArgumentName)
  {
    public override ExpressionOperationType Type => ExpressionOperationType.GreaterThan;
  }
}
