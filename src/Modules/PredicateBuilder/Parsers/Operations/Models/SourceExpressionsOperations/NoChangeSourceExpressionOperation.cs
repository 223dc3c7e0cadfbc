/*
 * Keeps a method call of the Unknown kind by storing its rebuilt call text as the value, with no
 * lambda argument name.
 */
using System.Linq;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceExpressionsOperations
{
    public class NoChangeSourceExpressionOperation : BaseSourceExpressionOperation
    {
        public NoChangeSourceExpressionOperation(string methodName, BaseArgumentListSyntax argumentList)
            : base(MakeValue(methodName, argumentList), string.Empty)
        {
        }

        public override ExpressionOperationType Type => ExpressionOperationType.Unknown;

        /// <summary>
        /// Rebuilds "Name(arg1, arg2)" from the argument texts: Substring with 0 and 3 gives
        /// "Substring(0, 3)", and Trim with no arguments gives "Trim()". argumentList must not be
        /// null.
        /// </summary>
        private static string MakeValue(string methodName, BaseArgumentListSyntax argumentList) =>
            argumentList.Arguments.Any()
                ? methodName + "(" + string.Join(", ", argumentList.Arguments.Select(a => a.ToString())) + ")"
                : methodName + "()";
    }
}
