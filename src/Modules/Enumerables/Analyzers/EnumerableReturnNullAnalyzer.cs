/*
 * Defines diagnostic NORRADOR04003 and its analyzer. The options make it a warning in category
 * Norrador.Methods, raised on return statements. Its Russian title says a method should return an
 * empty collection instead of null. The analyzer pairs these options with
 * EnumerableReturnNullParser through its base class's type arguments.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Enumerables.Analyzers
{
    public class EnumerableReturnNullAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.Methods";

        protected override string Title => "Вместо возвращения null из метода, следует возвращать пустую коллекцию";

        /// <summary>
        /// Return statements are the only node kind listed, so expression-bodied members are not
        /// given to the parser.
        /// </summary>
        public override IEnumerable<Microsoft.CodeAnalysis.CSharp.SyntaxKind> SyntaxKinds => new List<Microsoft.CodeAnalysis.CSharp.SyntaxKind>
        {
            Microsoft.CodeAnalysis.CSharp.SyntaxKind.ReturnStatement
        };

        protected override Microsoft.CodeAnalysis.DiagnosticSeverity Severity => Microsoft.CodeAnalysis.DiagnosticSeverity.Warning;

        [PublicAPI]
        public override string DiagnosticId => "NORRADOR04003";
    }

    #region Analyzer

    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class EnumerableReturnNullAnalyzer : AbstractSyntaxNodeDiagnosticAnalyzer<Parsers.EnumerableReturnNullParser, EnumerableReturnNullAnalyzerOptions>
    {
        /// <summary>
        /// Unlike the other analyzers here, this one is limited to OnlyNoTestsProjects.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.OnlyNoTestsProjects;
    }

    #endregion
}
