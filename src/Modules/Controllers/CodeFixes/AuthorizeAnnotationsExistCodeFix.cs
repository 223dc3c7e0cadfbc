/*
 * Offers fixes for diagnostic NORRADOR06007 on a method declaration, with one code action for each
 * authorization attribute the method could receive. Each action carries the chosen attribute name
 * and the namespace that attribute lives in, so the attribute and its namespace travel together.
 * The four names are the same four that AuthorizeAnnotationsExistParser looks for.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Composition;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Norrador.Core.Analyzers.Abstractions.CodeFixes;
using Norrador.Core.Analyzers.Modules.Controllers.CodeActions;
using Norrador.Core.Analyzers.Modules.Controllers.Parsers;

namespace Norrador.Core.Analyzers.Modules.Controllers.CodeFixes
{
    /// <inheritdoc />
    [ExportCodeFixProvider(LanguageNames.CSharp), Shared]
    public class AuthorizeAnnotationsExistCodeFix : NorradorAbstractCodeFixProvider<MethodDeclarationSyntax>
    {
        /// <inheritdoc />
        [ImportingConstructor, Obsolete("This exported object must be obtained through the MEF export provider.", true)]
        public AuthorizeAnnotationsExistCodeFix()
        {
        }

        /// <inheritdoc />
        public override ImmutableArray<string> FixableDiagnosticIds =>
            ImmutableArray.Create("NORRADOR06007");

        /// <inheritdoc />
        protected override IEnumerable<CodeAction> CreateCodeActionsCollection(Document document, MethodDeclarationSyntax node, Diagnostic diagnostic)
        {
            // The map is keyed by attribute because pairs of attributes share a namespace, and a
            // map keyed by namespace could hold only one attribute per namespace.
            var attributesWithUsings = new Dictionary<string, string>
            {
                { "Authorize", "Microsoft.AspNetCore.Authorization" },
                { "AllowAnonymous", "Microsoft.AspNetCore.Authorization" },
                { "AllAuthorizePolicyFrom", "Norrador.Core.Auth.Attributes" },
                { "AnyAuthorizePolicyFrom", "Norrador.Core.Auth.Attributes" },
            };

            // Each title embeds the attribute name so that the four otherwise similar actions can
            // be told apart in the fix list.
            return attributesWithUsings
                .Select(x => new AddEndpointAttributeCodeAction(document, node, x.Key, $"Добавить атрибут {x.Key}", x.Value));
        }
    }
}
