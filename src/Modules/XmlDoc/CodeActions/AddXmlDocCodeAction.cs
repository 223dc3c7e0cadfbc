/*
 * Code fix that writes missing XML documentation for a type declaration and its members, then
 * replaces the declaration in the document. GetChangedDocumentAsync resolves the type symbol and
 * points the text provider at the type. It then rewrites undocumented members first and adds the
 * type's own comment last. Each member receives either an inheritdoc tag, when a base type has a
 * same-named member and some related type lacks a validator, or a generated summary or method
 * comment. Members are rewritten first because ReplaceNodes keys on nodes of the original
 * declaration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using Norrador.Core.Analyzers.Utils;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.CodeActions
{
    public class AddXmlDocCodeAction : CodeAction
    {
        /// <summary>
        /// Serves both as the node being rewritten and as the replacement target in the original
        /// document tree.
        /// </summary>
        private readonly BaseTypeDeclarationSyntax _declaration;
        /// <summary>
        /// The provider holds state: SetParentType is called on it before any text is requested.
        /// </summary>
        private readonly DocumentationTextProvider _textProvider;
        private readonly Document _document;

        public AddXmlDocCodeAction(
            [NotNull] Document document,
            [NotNull] BaseTypeDeclarationSyntax declaration,
            [NotNull] DocumentationTextProvider textProvider,
            [NotNull] string title)
        {
            _document = document;
            _declaration = declaration;
            _textProvider = textProvider;
            Title = title;
        }

        public override string Title { get; }

        public override string EquivalenceKey => Title;

        protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
        {
            var semanticModel = await _document.GetSemanticModelAsync(cancellationToken).ConfigureAwait(false);
            
            // If the semantic model is null, the conditional access yields a null symbol, and the
            // document is returned unchanged.
            var typeSymbol = semanticModel?.GetDeclaredSymbol(_declaration, cancellationToken);
            if (typeSymbol == null)
            {
                return _document;
            }

            // This must run before ChangeMembers, because member summaries are produced by this
            // provider.
            _textProvider.SetParentType(_declaration);

            // Members are matched against GetBaseTypes with its default flag, while the type
            // itself is matched with the flag set to false.
            var changedMembersDeclaration = ChangeMembers(_declaration, GetBaseTypes(typeSymbol), semanticModel, cancellationToken);
            var changedDeclaration = ChangeTypeDeclaration(changedMembersDeclaration, typeSymbol, semanticModel, cancellationToken);

            return await _document.ReplaceNode(_declaration, changedDeclaration, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The result is cast to ISymbol so it fits the List&lt;ISymbol&gt; parameters of
        /// NeedInheritedDocumentation and AddInheritdoc.
        /// </summary>
        private static List<ISymbol> GetBaseTypes(ITypeSymbol typeSymbol, bool withFullHierarchy = true) =>
            typeSymbol.GetAllBaseTypes(withFullHierarchy).Cast<ISymbol>().ToList();

        private SyntaxNode? ChangeTypeDeclaration(
            BaseTypeDeclarationSyntax declaration,
            ITypeSymbol typeSymbol,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var xmlDoc = declaration.GetDocumentationComment();

            // A type that already has a comment keeps it. Only its members are filled.
            if (!string.IsNullOrEmpty(xmlDoc))
            {
                return declaration;
            }

            var baseTypes = GetBaseTypes(typeSymbol, false);

            // With no base types, Any returns false, so a summary is generated. An example is a
            // class implementing one interface that has no validator, which gets inheritdoc
            // instead.
            return NeedInheritedDocumentation(declaration, baseTypes, semanticModel, cancellationToken)
                ? AddInheritdoc(declaration, baseTypes)
                : AddTypeXmlDocumentation(declaration, typeSymbol, baseTypes, semanticModel, cancellationToken);
        }

        private BaseTypeDeclarationSyntax ChangeMembers(
            BaseTypeDeclarationSyntax declaration,
            IEnumerable<ISymbol> baseTypes,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Only members with documented access modifiers and no existing documentation comment
            // are considered.
            var members = declaration.GetTypeMembers()
                .Where(m => m.HasDocumentedAccessModifiers() && string.IsNullOrEmpty(m.GetDocumentationComment())).ToList();

            var targetInterfaces = baseTypes
                .OfType<INamedTypeSymbol>()
                .ToList();

            // All replacements are collected and applied in a single ReplaceNodes call. Replacing
            // members one by one would leave the remaining original nodes absent from the new
            // tree.
            var swapNodes = new Dictionary<SyntaxNode, SyntaxNode>();

            foreach (var member in members)
            {
                var changedMember = GetDocumentedNode(member, targetInterfaces, semanticModel, cancellationToken);
                if (changedMember == null) continue;

                swapNodes.Add(member, changedMember);
            }

            // When no member changed, the original declaration is returned without a rewrite.
            return swapNodes.Count == 0
                ? declaration
                : declaration.ReplaceNodes(
                    swapNodes.Keys,
                    (node, _) => swapNodes[node!]);
        }

        private SyntaxNode? GetDocumentedNode(
            SyntaxNode member,
            IEnumerable<INamedTypeSymbol> baseTypes,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Roslyn attaches the declared symbol to the variable, not to the field declaration,
            // so fields skip symbol lookup. With an empty related list, a field always receives a
            // plain summary.
            if (member is FieldDeclarationSyntax)
                return AddMemberXmlDocumentation(member, new List<ISymbol>(), semanticModel, cancellationToken);

            var memberSymbol = semanticModel.GetDeclaredSymbol(member, cancellationToken);
            // A null symbol, or one whose compiled XML documentation is non-empty, returns null,
            // and the caller skips the member.
            if (memberSymbol == null || !string.IsNullOrEmpty(memberSymbol.GetDocumentationCommentXml(null, false, cancellationToken)))
                return null;

            // Matching is by name only, so every overload or same-named member of any listed base
            // type counts. For example, Dispose in a type implementing IDisposable yields one
            // related symbol.
            var originalMembers = baseTypes.SelectMany(x => x.GetMembers(memberSymbol.Name))
                .ToList();

            return AddMemberXmlDocumentation(member, originalMembers, semanticModel, cancellationToken);
        }

        private SyntaxNode AddMemberXmlDocumentation(
            SyntaxNode node,
            List<ISymbol> relatedSymbols,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Constructors never take this branch, because NeedInheritedDocumentation rejects
            // them.
            if (NeedInheritedDocumentation(node, relatedSymbols, semanticModel, cancellationToken))
            {
                return AddInheritdoc(node, relatedSymbols);
            }

            // BaseMethodDeclarationSyntax also covers constructors and operators. Properties,
            // events and fields get a summary only.
            return node is BaseMethodDeclarationSyntax methodDeclaration
                ? AddMethodDocumentation(methodDeclaration, semanticModel, cancellationToken)
                : AddSummaryXmlDocumentation(node, semanticModel, cancellationToken);
        }

        private SyntaxNode AddSummaryXmlDocumentation(
            SyntaxNode node,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            return node.AppendLeadingTrivia(
                SyntaxFactoryHelper.SummaryXmlDocumentation(_textProvider.GetSyntaxNodeDocumentation(node, semanticModel, cancellationToken)));
        }

        private SyntaxNode AddMethodDocumentation(BaseMethodDeclarationSyntax methodDeclaration, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var symbol = semanticModel.GetDeclaredSymbol(methodDeclaration, cancellationToken);
            // A constructor's summary depends on whether any base type in the full hierarchy has a
            // validator. Other methods get their text from the provider.
            var summary = methodDeclaration is ConstructorDeclarationSyntax
                ? GetConstructorSummaryText(methodDeclaration, semanticModel, cancellationToken)
                : _textProvider.GetMethodSummaryDocumentation(methodDeclaration);

            // Determines whether param tags are generated alongside the summary.
            var requireParamTag = methodDeclaration.ShouldHasParamTag(semanticModel, cancellationToken);

            return methodDeclaration.AppendLeadingTrivia(SyntaxFactoryHelper.MethodXmlDocumentations(symbol!, requireParamTag, summary, _textProvider));
        }

        private SyntaxNode AddTypeXmlDocumentation(
            BaseTypeDeclarationSyntax typeDeclaration,
            ITypeSymbol typeSymbol,
            IEnumerable<ISymbol> relatedSymbols,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // The first related type with a validator decides the summary, which is built from
            // that type's type arguments.
            var validatorSymbol = relatedSymbols.OfType<INamedTypeSymbol>().FirstOrDefault(x => x.GetValidator() != null);

            var summary = validatorSymbol != null
                ? InterpolationConstants.ValidatorTypeSummaryText(GetGenericText(validatorSymbol))
                : _textProvider.GetTypeDocumentation(typeSymbol);

            return typeDeclaration.AppendLeadingTrivia(
                SyntaxFactoryHelper.TypeXmlDocumentation(typeDeclaration, summary, semanticModel, cancellationToken));
        }

        private static SyntaxNode AddInheritdoc(SyntaxNode node, List<ISymbol> relatedSymbols)
        {
            // A class with exactly one related symbol gets an explicit cref, for example
            // IRepository<Int32> for a class implementing IRepository<int>. Members always get an
            // empty cref text here.
            var baseTypeCref = node is ClassDeclarationSyntax && relatedSymbols.Count == 1
                ? GetBaseTypeCrefText(relatedSymbols.First())
                : string.Empty;

            // Type declarations with two or more related symbols also request a cref, but with
            // empty text. For members, both conditions are false, so a plain inheritdoc is
            // written.
            var addCref = !string.IsNullOrEmpty(baseTypeCref) || NeedInheritdocCref(node, relatedSymbols);

            return node.AppendLeadingTrivia(SyntaxFactoryHelper.InheritedXmlDocumentation(addCref, baseTypeCref));
        }

        private static bool NeedInheritedDocumentation(
            SyntaxNode node,
            List<ISymbol> relatedSymbols,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // One related symbol without a validator is enough, even if another related symbol has
            // one. Controllers always get generated text.
            return node is not ConstructorDeclarationSyntax
                && !node.IsController(semanticModel, cancellationToken)
                && relatedSymbols.Any(x => x.GetValidator() == null);
        }

        private static string GetBaseTypeCrefText(ISymbol relatedSymbol)
        {
            // A related symbol that is not a named type yields an empty cref. With a count of one,
            // no cref is then added at all.
            if (relatedSymbol is not INamedTypeSymbol namedTypeSymbol) return string.Empty;

            var genericText = GetGenericText(namedTypeSymbol);

            // For a non-generic type, GetGenericText returns an empty string, so just the name is
            // used.
            return string.IsNullOrEmpty(genericText) 
                ? namedTypeSymbol.Name 
                : $"{namedTypeSymbol.Name}<{genericText}>";
        }

        /// <summary>
        /// Type arguments are joined by their metadata names. For example, Dictionary&lt;int,
        /// string&gt; gives "Int32, String". A null symbol or a type without arguments gives an
        /// empty string.
        /// </summary>
        private static string GetGenericText(INamedTypeSymbol? typeSymbol) =>
            typeSymbol != null ? string.Join(", ", typeSymbol.TypeArguments.Select(x => x.Name)) : string.Empty;

        private static string GetConstructorSummaryText(
            SyntaxNode node,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // Uses the nearest enclosing type declaration. Without one, the constructor summary is
            // empty.
            var ctorParent = node.FindFirstParent<TypeDeclarationSyntax>();
            if (ctorParent == null) return string.Empty;

            var ctorParentSymbol = semanticModel.GetDeclaredSymbol(ctorParent, cancellationToken);
            // Uses the full hierarchy, like member matching, not the direct-only list used for the
            // type comment.
            var baseTypes = GetBaseTypes(ctorParentSymbol);

            var validatorSymbol = baseTypes.OfType<INamedTypeSymbol>().FirstOrDefault(x => x.GetValidator() != null);

            return validatorSymbol != null
                ? InterpolationConstants.ValidatorConstructorSummaryText(GetGenericText(validatorSymbol))
                : InterpolationConstants.ConstructorSummaryText(ctorParent.GetFullName());
        }

        /// <summary>
        /// ICollection is taken so that Count is available on the List&lt;ISymbol&gt; passed in.
        /// The result is true only for type declarations with more than one related symbol.
        /// </summary>
        private static bool NeedInheritdocCref(SyntaxNode node, ICollection relatedSymbols)
        {
            return node is TypeDeclarationSyntax typeDeclarationSyntax && relatedSymbols.Count > 1;
        }
    }
}
