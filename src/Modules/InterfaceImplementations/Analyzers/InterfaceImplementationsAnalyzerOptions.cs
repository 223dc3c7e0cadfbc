/*
 * Describes NORRADOR05001, a dependency-injection diagnostic raised on method declarations at
 * Hidden severity. Its title says a public member should be declared in a parent interface or
 * abstract class.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Abstractions.Analyzers;

namespace Norrador.Core.Analyzers.Modules.InterfaceImplementations.Analyzers
{
    public class InterfaceImplementationsAnalyzerOptions : AbstractAnalyzerOptions
    {
        protected override string Category => "Norrador.DependencyInjection";

        protected override string Title =>
            "Объявление публичного члена класса следует определить в родительском интерфейсе или абстрактном классе";

        public override IEnumerable<SyntaxKind> SyntaxKinds => new List<SyntaxKind>
            { SyntaxKind.MethodDeclaration };

        /// <summary>
        /// Hidden keeps the finding out of the build's warning output.
        /// </summary>
        protected override DiagnosticSeverity Severity => DiagnosticSeverity.Hidden;

        /// <summary>
        /// The ID must stay unique among the Norrador analyzers.
        /// </summary>
        public override string DiagnosticId => "NORRADOR05001";
    }
}
