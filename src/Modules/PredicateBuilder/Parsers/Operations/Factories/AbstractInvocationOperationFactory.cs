/*
 * Base class for invocation factories. Subclasses supply a map from method names to operation
 * types. An invocation is supported when the name returned by GetCalledMethod is a key in that
 * map.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Enums;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Models.SourceBuilder;

namespace Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers.Operations.Factories {

    public abstract class AbstractInvocationOperationFactory : IInvocationOperationFactory {

        protected abstract Dictionary<string, ExpressionOperationType> AnalyzingLambdaMethods { get; }
        
        /// <summary>
        /// Only the key is checked, using whatever comparer the subclass's dictionary was built
        /// with. The mapped ExpressionOperationType is not read here.
        /// </summary>
        public bool IsSupportedInvocation(InvocationExpressionSyntax invocation)
            => AnalyzingLambdaMethods.ContainsKey(invocation.GetCalledMethod());

        public abstract OperationPropertyModel Create(InvocationExpressionSyntax invocation);
    }
    
}
