/*
 * Declares an analyzer that passes invocation expressions in non-test projects to
 * TaskWhenAllInvocationParser. Its options report a warning under NORRADOR16006 recommending
 * WhenAllAsync in place of Task.WhenAll. The analyzer depends on the EnumerableExtensions type,
 * whose namespace ReplaceTaskWhenAllInvocationCodeAction imports.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.Tasks.Parsers;

namespace Norrador.Core.Analyzers.Modules.Tasks.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class WhenAllAsyncExtensionMethodInvocationExpectedAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<TaskWhenAllInvocationParser, WhenAllAsyncExtensionMethodInvocationExpectedAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;

        /// <summary>
        /// True only when the compilation contains the EnumerableExtensions type.
        /// </summary>
        protected override bool HasExpectedPackages(Compilation compilation)
        {
            return TypeExistInCompilation(compilation, "Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions");
        }
    }

    public class WhenAllAsyncExtensionMethodInvocationExpectedAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Extensions";

        protected override string Title => "Вместо вызова метода Task.WhenAll, следует использовать метод расширения WhenAllAsync, из пакета Norrador.Core.Extensions";

        public override IEnumerable<SyntaxKind> SyntaxKinds
        {
            get
            {
                // A new list is built on each read, so a caller that changes one cannot affect the
                // kinds that later reads return.
                return new List<SyntaxKind>()
                       {
                           SyntaxKind.InvocationExpression
                       };
            }
        }

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        /// <summary>
        /// This id is kept apart from the string ids NORRADOR16005 and NORRADOR16007 that the code
        /// fixes handle.
        /// </summary>
        public override string DiagnosticId => "NORRADOR16006";
    }
}
