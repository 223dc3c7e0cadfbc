/*
 * Handles every diagnostic ID that ControllerEndpointsAttributesAnalyzerOptions declares, reported
 * on method declarations. For each diagnostic it maps the ID back to an attribute name and offers
 * one action that adds that attribute, titled with the diagnostic's own message.
 */
using System;
using System.Collections.Immutable;
using System.Composition;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Controllers.Analyzers;
using Norrador.Core.Analyzers.Modules.Controllers.CodeActions;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeFixes
{
    /// <inheritdoc />
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class ControllerEndpointsAttributesCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        /// <inheritdoc />
        [ImportingConstructor, Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public ControllerEndpointsAttributesCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds => 
            ControllerEndpointsAttributesAnalyzerOptions.GetDiagnosticIds();

        /// <inheritdoc />
        protected override CodeAction CreateCodeAction(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic)
        {
            // Because one provider serves several IDs, the attribute to add is recovered from the
            // ID instead of being fixed per class.
            var attributeName = ControllerEndpointsAttributesAnalyzerOptions.GetAttributeNameByDiagnosticId(diagnostic.Id);

            if (string.IsNullOrEmpty(attributeName))
            {
                // An ID that maps to no attribute name yields null instead of an action.
                return default;
            }

            // Reusing the message as the title keeps the fix worded like the diagnostic the user
            // sees. Unlike AuthorizeAnnotationsExistCodeFix, no namespace is passed to the action.
            var message = diagnostic.GetMessage();

            return new AddEndpointAttributeCodeAction(document, node, attributeName, message);
        }
    }
}
