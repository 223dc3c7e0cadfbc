/*
 * Reports a warning on identifiers that contain Cyrillic letters, checked once per class,
 * interface, struct, record or enum declaration. For each such declaration, the identifier tokens
 * in its own subtree are scanned with a Unicode-block regex. Each token that has a match yields
 * one diagnostic, placed on the first Cyrillic character only. The options class supplies the
 * registered syntax kinds and the descriptor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.Alphabet.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class IdentifierCyrillicCharactersAnalyzer : NorradorAbstractDiagnosticAnalyzer
    {
        /// <summary>
        /// Unlike the annotation analyzers that use OnlyNoTestsProjects, this one also runs on test
        /// projects.
        /// </summary>
        protected override AnalyzingProjectsKinds ProjectsKinds => AnalyzingProjectsKinds.AllProjects;

        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => ImmutableArray.Create(IdentifierCyrillicCharactersAnalyzerOptions.SupportedDiagnostic);

        protected override IEnumerable<SyntaxKind> SyntaxKinds => IdentifierCyrillicCharactersAnalyzerOptions.SyntaxKinds;

        protected override bool EnableMigrationAnalyzing => true;

        protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
        {
            // Every kind listed in the options derives from BaseTypeDeclarationSyntax, including
            // enums, so this cast holds for each node registered with them.
            var baseTypeDeclaration = (BaseTypeDeclarationSyntax)context.Node;

            // All identifier tokens below the type are checked, including members and references,
            // and at most one diagnostic is produced per token. Nested types are analyzed on their
            // own, so their tokens are skipped here.
            var locations = baseTypeDeclaration.DescendantTokens(x => x == baseTypeDeclaration || !SyntaxKinds.Contains(x.Kind()))
                .Where(t => t.IsKind(SyntaxKind.IdentifierToken))
                .Select(GetCyrillicLocation)
                .Where(x => x is not null);


            // Tokens with no Cyrillic character were filtered out as null above, so every location
            // here is reportable.
            foreach (var location in locations)
            {
                context.ReportDiagnostic(Diagnostic.Create(IdentifierCyrillicCharactersAnalyzerOptions.SupportedDiagnostic, location));
            }
        }

        /// <summary>
        /// Returns a one-character location at the first Cyrillic letter in the token, or null when
        /// there is none.
        /// </summary>
        private static Location? GetCyrillicLocation(SyntaxToken token)
        {
            var regex = new Regex(@"\p{IsCyrillic}");
            var match = regex.Match(token.ToString());

            if (!match.Success)
            {
                return null;
            }

            // The match index is relative to the token text, which excludes trivia, so it is
            // offset from the token's span start; e.g. a token at 120 with text "dataИмя" gives a
            // span of start 124 and length 1.
            var textSpan = new Microsoft.CodeAnalysis.Text.TextSpan(token.GetLocation().SourceSpan.Start + match.Index, match.Length);
            return Location.Create(token.SyntaxTree, textSpan);
        }
    }

    public static class IdentifierCyrillicCharactersAnalyzerOptions
    {
        private const string Category = "Norrador.CodeStyle";
        private const string Title = "Идентификатор содержит кириллические символы";

        /// <summary>
        /// A new list is built on each access; the analyzer uses it both to register kinds and to
        /// stop descent into nested types.
        /// </summary>
        public static IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
        {
            SyntaxKind.ClassDeclaration,
            SyntaxKind.InterfaceDeclaration,
            SyntaxKind.StructDeclaration,
            SyntaxKind.RecordDeclaration,
            SyntaxKind.EnumDeclaration,
        };

        public static DiagnosticDescriptor SupportedDiagnostic => DiagnosticDescriptorFactory.Create("NORRADOR03002", Title, Category, DiagnosticSeverity.Warning);
    }
}
