/*
 * Wires StatementsBlockBracesExistParser and its options into the generic syntax-node analyzer
 * base. It raises NORRADOR03003 for unbraced loop and branch bodies in every project.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;
using Norrador.Core.Analyzers.Modules.CodeStyle.Parsers;

namespace Norrador.Core.Analyzers.Modules.CodeStyle.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class StatementsBlockBracesExistAnalyzer
        : AbstractSyntaxNodeDiagnosticAnalyzer<StatementsBlockBracesExistParser, StatementsBlockBracesExistAnalyzerOptions>
    {
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;
    }

    public class StatementsBlockBracesExistAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.CodeStyle";

        protected override string Title => "Тело должно быть заключено в операторные скобки";

        /// <summary>
        /// ElseClause is listed on its own because an else body hangs off the clause, not the if
        /// statement. AddStatementBracesCodeFix reuses this list as the node kinds it accepts. A
        /// kind added here is only ever reported if GetExpectedStatementBody returns a body for it,
        /// since the parser returns false otherwise.
        /// </summary>
        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.IfStatement,
            SyntaxKind.WhileStatement,
            SyntaxKind.DoStatement,
            SyntaxKind.ForStatement,
            SyntaxKind.ForEachStatement,
            SyntaxKind.ElseClause,
        };

        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Warning;

        public override string DiagnosticId => nameof(DiagnosticIds.NORRADOR03003);
    }
}
