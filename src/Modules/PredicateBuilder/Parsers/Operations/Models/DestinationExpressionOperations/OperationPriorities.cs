/*
 * Holds the priority numbers that destination operations report, plus the rule that ranks
 * pass-through values by how they start.
 */
using System;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.DestinationExpressionOperations {

    public static class OperationPriorities {

        public const int TwoArgumentsOperationPriority = 10;
        
        public const int OneArgumentOperationPriority = 5;

        public const int NoArgumentOperationPriority = 11;
        
        private const string CreateMethodName = "Create";

        private const string BuildMethodName = "Build";
        
        /// <summary>
        /// Both prefix checks are ordinal and case-sensitive. Null, empty or a Create prefix gives
        /// int.MinValue, a Build prefix gives int.MaxValue, and anything else gives 0.
        /// </summary>
        public static int GetNoChangePriority(string operationValue) {
            if (string.IsNullOrEmpty(operationValue) || operationValue.StartsWith(CreateMethodName, StringComparison.Ordinal))
                return int.MinValue;

            return operationValue.StartsWith(BuildMethodName, StringComparison.Ordinal) 
                ? int.MaxValue : 0;
        }
    }
    
}
