/*
 * Base for analyzers that report a diagnostic wherever a parser picks out a node or location. The
 * constructor builds the options and the parser once, and both are reused for every node. For each
 * analyzed node, AnalyzeSyntax checks the compilation with HasExpectedPackages, hands any
 * per-assembly option to a parametrized parser, and asks the parser whether the node is wanted. It
 * then reports one diagnostic per distinct location from the parser, or at the node itself. The
 * per-assembly option table is also attached to each diagnostic as its properties.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Abstractions.Analyzers
{
    /// <summary>
    ///     Abstract syntax node diagnostic analyzer.
    /// </summary>
    /// <typeparam name="TParser">Parser type.</typeparam>
    /// <typeparam name="TOptions">Options type.</typeparam>
    public abstract class AbstractSyntaxNodeDiagnosticAnalyzer<TParser, TOptions> : AbstractSyntaxNodeDiagnosticAnalyzerBase
        where TParser : ISyntaxNodesParser, new()
        where TOptions : AbstractAnalyzerOptions, new()
    {
        /// <summary>
        /// Built once through TParser's parameterless constructor and shared by every node this
        /// analyzer instance visits, so options set on it carry over between nodes.
        /// </summary>
        private readonly ISyntaxNodesParser _parser;

        /// <summary>
        ///     Supported analyzer diagnostics.
        /// </summary>
        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics =>
            ImmutableArray.Create(Options.SupportedDiagnostic);

        /// <summary>
        ///     Supported syntax kinds.
        /// </summary>
        protected override IEnumerable<SyntaxKind> SyntaxKinds => Options.SyntaxKinds;

        /// <summary>
        ///     Ctor.
        /// </summary>
        protected AbstractSyntaxNodeDiagnosticAnalyzer() : base(new TOptions())
        {
            _parser = new TParser();
        }

        /// <summary>
        ///     Has analyzer expected packages.
        /// </summary>
        protected virtual bool HasExpectedPackages(Compilation compilation)
        {
            // The default accepts every compilation; overrides return false to skip analysis
            // entirely, before any parser work.
            return true;
        }

        /// <summary>
        ///     Analyze method.
        /// </summary>
        /// <param name="context">Context.</param>
        protected override void AnalyzeSyntax(SyntaxNodeAnalysisContext context)
        {
            if (!HasExpectedPackages(context.Compilation))
            {
                return;
            }

            // This must run before IsDesiredNode, because a parametrized parser may decide with
            // the option value set here.
            SetParserOptions(context);

            if (!_parser.IsDesiredNode(context.Node, context.SemanticModel, context.CancellationToken))
            {
                return;
            }

            var diagnostics = CreateDiagnostics(context);

            foreach (var diagnostic in diagnostics)
            {
                context.ReportDiagnostic(diagnostic);
            }
        }

        /// <summary>
        /// Used only when the parser is not an ISyntaxNodesLocator; the default reports on the
        /// node's full span, and overrides can narrow it.
        /// </summary>
        protected virtual Location GetLocation(SyntaxNode node)
        {
            return node.GetLocation();
        }

        private void SetParserOptions(SyntaxNodeAnalysisContext context)
        {
            // Leaves the parser untouched when it takes no parameters or the compilation's
            // assembly name has no options, so it keeps any value set for an earlier node.
            if (!(_parser is IParametrizedParser parametrizedParser) ||
                !AnalyzersOptions.IsOptionsExist(context.Compilation.AssemblyName))
            {
                return;
            }

            var option = AnalyzersOptions.GetPropertyOption(context.Compilation.AssemblyName);
            // Only the first entry's value is passed on; with no entries the default pair gives a
            // null value.
            var value = option.FirstOrDefault().Value;

            parametrizedParser.SetOptions(value);
        }

        private IEnumerable<Diagnostic> CreateDiagnostics(SyntaxNodeAnalysisContext context)
        {
            var locations = _parser is ISyntaxNodesLocator locator
                ? locator.GetLocations(context.Node, context.SemanticModel, context.CancellationToken)
                : new[] { GetLocation(context.Node) };

            var properties = AnalyzersOptions.IsOptionsExist(context.Compilation.AssemblyName)
                ? AnalyzersOptions.GetPropertyOption(context.Compilation.AssemblyName)
                : null;

            // A locator may return null, which yields no diagnostics; Distinct stops a repeated
            // location from being reported twice.
            return locations?
                       .Distinct()
                       .Select(x => Diagnostic.Create(Options.SupportedDiagnostic, x, properties)) ??
                   Enumerable.Empty<Diagnostic>();
        }
    }
    
    /// <summary>
    ///     Abstract syntax node diagnostic analyzer base.
    /// </summary>
    public abstract class AbstractSyntaxNodeDiagnosticAnalyzerBase : NorradorAbstractDiagnosticAnalyzer
    {
        /// <summary>
        /// Set once by the constructor; each read of Options.SupportedDiagnostic builds a new
        /// descriptor through the factory.
        /// </summary>
        public readonly AbstractAnalyzerOptions Options;
        protected AbstractSyntaxNodeDiagnosticAnalyzerBase(AbstractAnalyzerOptions options) => Options = options;
    }
}
