/*
 * Builds and edits Roslyn syntax for code fixes: XML documentation comments (summary, param,
 * returns, inheritdoc), attributes, fields, constructors, methods, arguments, local declarations
 * and changed type names. Documentation is put together from small node sequences: a line-feed
 * text node, a "/// " text node, and an element whose text tokens come from splitting the text at
 * line breaks. Callers chain these sequences and wrap them in one single-line documentation
 * comment trivia. The editing methods read the member's current nodes through
 * GetDocumentationsXmlNodes, insert or filter them, and set the rebuilt comment as the member's
 * whole leading trivia. All members are static and share no mutable state; every method returns
 * new nodes and leaves its inputs unchanged.
 */
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Services;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Norrador.Core.Analyzers.Utils
{
    /// <summary>
    /// Factory for creating or manipulating <see cref="SyntaxNode" /> instances in the Syntax Tree.
    /// </summary>
    public static class SyntaxFactoryHelper
    {
        //Constants.
        private const string TripleSlash = "///";
        /// <summary>
        /// A single space placed after each "///" exterior, so generated lines read "/// text"
        /// rather than "///text".
        /// </summary>
        private const string Whitespace = " ";
        private const string EmptyString = "";
        /// <summary>
        /// A bare line feed with no carriage return, used as the text of every XmlTextNewLine token
        /// and in the two-line trailing whitespace after generated members.
        /// </summary>
        private const string NewLine = "\n";
        /// <summary>
        /// Text for the contextual keyword token that LocalDeclaration builds as an identifier.
        /// </summary>
        private const string VarKeyword = "var";

        /// <summary>
        /// Regular expression pattern for new lines.
        /// </summary>
        private const string NewLineRegExpPattern = "[\r\n]+";

        /// <summary>
        /// Creates a <see cref="SyntaxTrivia" /> for summary <c>XmlDocumentation</c>.
        /// </summary>
        /// <param name="summaryText">
        /// <para type="description">An optional summary text to be added into the documentation.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Summary documentation <see cref="SyntaxTrivia" />.</para>
        /// </returns>
        public static SyntaxTrivia SummaryXmlDocumentation([CanBeNull] string summaryText = EmptyString)
        {
            // The comment is exactly the SummaryXmlNodes sequence: a line feed, "/// ", the
            // summary element, and a closing line feed. With the default empty text, the summary
            // still gets one content line holding only "/// ", because splitting an empty string
            // yields one empty piece.
            return SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(SummaryXmlNodes(summaryText))));
        }

        /// <summary>
        /// Builds a line feed, a "/// " prefix, one empty element and a closing line feed. The
        /// string returned by InterpolationConstants.InheritdocText becomes that empty element's
        /// whole name text verbatim, so addCref and crefText take effect only through that helper.
        /// </summary>
        [NotNull]
        public static SyntaxTrivia InheritedXmlDocumentation(bool addCref, [CanBeNull] string crefText = EmptyString)
        {
            return SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(
                        new XmlNodeSyntax[]
                        {
                            XmlNewLineText(),
                            SyntaxFactory.XmlText().WithTextTokens(
                                SyntaxFactory.TokenList(
                                    SyntaxFactory.XmlTextLiteral(
                                        SyntaxFactory.TriviaList(SyntaxFactory.DocumentationCommentExterior(TripleSlash)),
                                        Whitespace,
                                        Whitespace,
                                        SyntaxFactory.TriviaList()))),
                            SyntaxFactory.XmlEmptyElement(InterpolationConstants.InheritdocText(addCref, crefText)),
                            XmlNewLineText()
                        })));
        }

        /// <summary>
        /// Creates attribute <see cref="SyntaxList{TNode}" /> with creation command, attribute name, parameter name and value as parameters.
        /// </summary>
        /// <param name="attributeName">
        /// <para type="description">Name of the attribute.</para>
        /// </param>
        /// <param name="parameterName">
        /// <para type="description">Parameter name in the attribute.</para>
        /// </param>
        /// <param name="parameterValue">
        /// <para type="description">Value of the parameter.</para>
        /// </param>
        /// <returns>
        /// <para type="description">A new <see cref="SyntaxList{TNode}" /> with defined attribute.</para>
        /// </returns>
        [NotNull]
        public static SyntaxList<AttributeListSyntax> CreateAttribute(string attributeName, string parameterName, string parameterValue)
        {
            // Produces one attribute list holding one attribute with one named string argument;
            // for example ("Obsolete", "Message", "x") yields [Obsolete(Message = "x")].
            // SyntaxFactory.Literal escapes the value, so quotes or backslashes in it stay valid
            // inside the literal.
            return SyntaxFactory.SingletonList(
                SyntaxFactory
                    .AttributeList(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory
                                .Attribute(SyntaxFactory.IdentifierName(attributeName))
                                .WithArgumentList(
                                    SyntaxFactory.AttributeArgumentList(
                                        SyntaxFactory.SingletonSeparatedList(
                                            SyntaxFactory
                                                .AttributeArgument(
                                                    SyntaxFactory.LiteralExpression(
                                                        SyntaxKind.StringLiteralExpression,
                                                        SyntaxFactory.Literal(parameterValue)))
                                                .WithNameEquals(SyntaxFactory.NameEquals(SyntaxFactory.IdentifierName(parameterName)))))))));
        }

        /// <summary>
        /// Creates a <see cref="SyntaxTrivia" /> for method <c>XmlDocumentation</c> with additional parameters documentation.
        /// </summary>
        /// <param name="symbol">
        /// <para type="description">Symbol to search its input/output arguments.</para>
        /// </param>
        /// <param name="addParamTags">
        /// <para type="description">Flag, indicator if parameters info should be included.</para>
        /// </param>
        /// <param name="summaryText">
        /// <para type="description">SummaryText that should be added to xml documentation.</para>
        /// </param>
        /// <param name="textProvider">
        /// <para type="description">Optional provider of documentation texts.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Method documentation <see cref="SyntaxTrivia" />.</para>
        /// </returns>
        public static SyntaxTrivia MethodXmlDocumentations([NotNull] this ISymbol symbol, bool addParamTags, [CanBeNull] string summaryText = EmptyString, DocumentationTextProvider textProvider = null)
        {
            // Node order is summary first, then param tags, then returns. Each appended sequence
            // starts with "/// " and ends with a line feed, so it fits after the summary's closing
            // line feed.
            IEnumerable<XmlNodeSyntax> nodes = SummaryXmlNodes(summaryText);

            // Param tags are added only for method symbols, only on request and only when there is
            // at least one parameter; properties and other symbols get no param tags.
            if ((symbol is IMethodSymbol methodSymbol) && addParamTags && (methodSymbol.Parameters.Length > 0))
            {
                nodes = nodes.Concat(ParamXmlNodes(methodSymbol.Parameters, textProvider));
            }

            // The returns tag depends only on IsMethodWithReturnType and is added even when
            // addParamTags is false. Its text comes from the symbol's type as given by
            // GetSymbolType.
            if (symbol.IsMethodWithReturnType())
            {
                nodes = nodes.Concat(ReturnsXmlNodes(symbol.GetSymbolType(), EmptyString, textProvider));
            }

            return SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(nodes)));
        }

        /// <summary>
        /// Adds <c>Returns</c> tag in a method syntax.
        /// </summary>
        /// <returns>
        /// <para type="description">Generated code file <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static SyntaxNode AddReturnsTag([NotNull] MethodDeclarationSyntax method, [NotNull] SemanticModel semanticModel, CancellationToken cancellationToken, DocumentationTextProvider textProvider = null)
        {
            // The symbol may come back null; ReturnsXmlNodes then gets a null type and must
            // describe it through the provider or TypesDescriptionDictionary.
            var symbol = method.GetSymbol<IMethodSymbol>(semanticModel, cancellationToken);

            // The rebuilt comment opens with a line feed, like generated summaries, and the
            // returns element goes after every existing node, so it ends up as the last tag.
            var nodes = method.GetDocumentationsXmlNodes()
                .Prepend(XmlNewLineText())
                .Concat(ReturnsXmlNodes(symbol?.ReturnType, EmptyString, textProvider));

            // WithLeadingTrivia replaces all of the method's leading trivia with this single
            // documentation comment.
            return method.WithLeadingTrivia(SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(nodes))));
        }

        /// <summary>
        /// Adds <c>Param</c> tag in a method syntax.
        /// </summary>
        /// <param name="member">
        /// <para type="description">Member syntax node.</para>
        /// </param>
        /// <param name="parameterSymbol">
        /// <para type="description">Parameter symbol to be added to documentation.</para>
        /// </param>
        /// <param name="textProvider">
        /// <para type="description">Optional provider of documentation texts.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Generated code file <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static MemberDeclarationSyntax AddParamTag([NotNull] this MemberDeclarationSyntax member, [NotNull] IParameterSymbol parameterSymbol, DocumentationTextProvider textProvider = null)
        {
            // Materialized into a list so new nodes can be inserted by position further down.
            var nodes = member.GetDocumentationsXmlNodes().ToList();

            // When no param element exists, this list holds one (null, -1) entry, which is why the
            // next check uses a null-conditional call.
            var paramTags = GetElementsAndIndexWithTag(nodes, "param").ToList();

            // A param tag already naming this parameter means there is nothing to add, so the
            // member comes back unchanged.
            if (paramTags.Any(x => x.element?.HasNameWithAttributeValue(parameterSymbol.Name) == true))
            {
                return member;
            }

            // Position of the first summary element in the node list, or -1 when there is none;
            // used as the anchor when no earlier parameter is documented.
            var tagIndex = GetElementsAndIndexWithTag(nodes, "summary").First().index;

            // Finds the insertion anchor by parameter order. Each declared parameter is paired
            // with the node index of its param tag, or -1. Only parameters declared before the new
            // one are kept, and the last of those that has a tag wins. Example: parameters (a, b,
            // c), tags for a at index 3 and c at index 7; adding b looks only at a, so the anchor
            // is 3 and b's tag lands right after a's, before c's.
            var tagParameterIndex = member.GetMemberParameters()
                .Select((x, index) =>
                {
                    var name = x.Identifier.ValueText;

                    var parameterIndex = paramTags.Where(t => t.element.HasNameWithAttributeValue(name)).Select(t => t.index).DefaultIfEmpty(-1).First();

                    return new
                    {
                        ParameterName = name,
                        OrderByParameter = index,
                        XmlTagIndex = parameterIndex
                    };
                })
                .OrderBy(x => x.OrderByParameter)
                .TakeWhile(x => !x.ParameterName.Equals(parameterSymbol.Name, StringComparison.Ordinal))
                .LastOrDefault(x => x.XmlTagIndex != -1)?
                .XmlTagIndex;

            // No documented earlier parameter gives null here, so the summary position is used
            // instead.
            var indexWithoutNull = tagParameterIndex ?? tagIndex;

            // Neither a summary nor an earlier param tag was found, so there is no anchor and the
            // member is returned as it was.
            if (indexWithoutNull == -1)
            {
                return member;
            }

            // For one parameter this gives [line feed, "/// ", param element, line feed]. The
            // trailing line feed is dropped on insert because the anchor element is already
            // followed by its own line feed. For example [..., summary, line feed] becomes [...,
            // summary, line feed, "/// ", param, line feed].
            var paramNodes = ParamXmlNodes(ImmutableArray.Create(parameterSymbol), textProvider).Prepend(XmlNewLineText()).ToList();

            nodes.InsertRange(indexWithoutNull + 1, paramNodes.Take(paramNodes.Count - 1));

            return member.WithLeadingTrivia(SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(nodes))));
        }
        
        /// <summary>
        /// Pairs each element whose end-tag name equals tagName (ordinal, case-sensitive) with its
        /// position in the full node list. The position counts text nodes too, so it can be used
        /// directly for insertion. If nothing matches, a single (null, -1) entry is returned
        /// instead of an empty sequence, so callers can use First() without a guard.
        /// </summary>
        private static IEnumerable<(XmlElementSyntax element, int index)> GetElementsAndIndexWithTag(IEnumerable<XmlNodeSyntax> xmlNodes, string tagName)
        {
            return xmlNodes
                .Select((node, index) => (node, index))
                .Where(x => x.node is XmlElementSyntax xmlElement && tagName.Equals(xmlElement.EndTag.Name.ToString()))
                .OrderBy(x => x.index)
                .Select(x => (element: x.node as XmlElementSyntax, index: x.index))
                .DefaultIfEmpty((element: null, index: -1));
        }

        /// <summary>
        /// Removes <c>Returns</c> tag from a method syntax.
        /// </summary>
        /// <param name="method">
        /// <para type="description">Method syntax.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="BaseMethodDeclarationSyntax" />.</para>
        /// </returns>
        public static MemberDeclarationSyntax RemoveReturnsTag([NotNull] BaseMethodDeclarationSyntax method)
        {
            // Removes every returns element together with the text node directly before it (see
            // RemoveXmlDocTag).
            return RemoveXmlDocTag(method, node => node.IsXmlElementWithName("returns"));
        }

        /// <summary>
        /// Removes unexpected <c>param</c> tags in a xml documentation for a member syntax.
        /// </summary>
        /// <param name="member">
        /// <para type="description">Member syntax.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="MemberDeclarationSyntax" />.</para>
        /// </returns>
        public static MemberDeclarationSyntax RemoveParamTags([NotNull] MemberDeclarationSyntax member)
        {
            // A param element is removed only when its name attribute matches none of the member's
            // current parameters. Tags for existing parameters stay, and non-param nodes are never
            // matched. The parameter list is read again for each param node tested.
            return RemoveXmlDocTag(member, node => node.IsXmlElementWithName("param")
                                                   && (node is XmlElementSyntax xml
                                                       && !member.GetMemberParameters().Any(parameter => xml.HasNameWithAttributeValue(parameter.Identifier.ValueText))));
        }

        /// <summary>
        /// Creates a <see cref="MemberAccessExpressionSyntax"/> with given instance name and member name.
        /// </summary>
        /// <param name="instanceName">
        /// <para type="description">The name of the instance.</para>
        /// </param>
        /// <param name="memberName">
        /// <para type="description">The name of the member.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="MemberAccessExpressionSyntax" />.</para>
        /// </returns>
        [NotNull]
        public static MemberAccessExpressionSyntax SimpleMemberAccessExpression(string instanceName, string memberName)
        {
            // For example ("_service", "Run") yields _service.Run. Both parts are plain
            // identifiers, so neither name may contain a dot.
            return SyntaxFactory.MemberAccessExpression(
                SyntaxKind.SimpleMemberAccessExpression,
                SyntaxFactory.IdentifierName(instanceName),
                SyntaxFactory.IdentifierName(memberName));
        }

        /// <summary>
        /// Creates a private readonly field with type and name and summary documentation.
        /// </summary>
        /// <param name="typeName">
        /// <para type="description">Type of the field.</para>
        /// </param>
        /// <param name="fieldName">
        /// <para type="description">Name of the field.</para>
        /// </param>
        /// <param name="summaryText">
        /// <para type="description">Summary documentation text.</para>
        /// </param>
        /// <returns>
        /// <para type="description">New <see cref="FieldDeclarationSyntax" />.</para>
        /// </returns>
        [NotNull]
        public static FieldDeclarationSyntax PrivateReadonlyField(string typeName, string fieldName, string summaryText = EmptyString)
        {
            // For example ("ILogger", "_logger", "Logger.") gives a summary comment, then private
            // readonly ILogger _logger; and two line feeds. Leading trivia is set after the
            // modifiers so it attaches to the first token, the private keyword, and the comment
            // sits above the whole declaration.
            return SyntaxFactory.FieldDeclaration(
                    SyntaxFactory.VariableDeclaration(SyntaxFactory.IdentifierName(typeName)).WithVariables(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.VariableDeclarator(SyntaxFactory.Identifier(fieldName)))))
                .WithModifiers(SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PrivateKeyword),
                    SyntaxFactory.Token(SyntaxKind.ReadOnlyKeyword)))
                .WithLeadingTrivia(SummaryXmlDocumentation(summaryText))
                .WithTrailingTrivia(SyntaxFactory.Whitespace($"{NewLine}{NewLine}"));
        }

        /// <summary>
        /// For example ("Foo", "logger", "ILogger", "_logger") gives public Foo(ILogger logger) {
        /// _logger = logger; } with an empty summary comment in front. The assignment is parsed
        /// from text, so the field and parameter names must form a valid statement. Modifiers are
        /// added before the leading trivia so the comment lands ahead of the public keyword.
        /// </summary>
        public static ConstructorDeclarationSyntax Constructor([NotNull] string className, string parameterName, string parameterTypeName, string fieldName)
        {
            return SyntaxFactory.ConstructorDeclaration(className)
                .AddParameterListParameters(SyntaxFactory.Parameter(SyntaxFactory.Identifier(parameterName)).WithType(
                        SyntaxFactory.ParseTypeName(parameterTypeName)))
                .WithBody(
                    SyntaxFactory.Block(
                        SyntaxFactory.ParseStatement($"{fieldName} = {parameterName};")))
                .AddModifiers(SyntaxFactory.Token(SyntaxKind.PublicKeyword))
                .WithLeadingTrivia(SummaryXmlDocumentation())
                .WithTrailingTrivia(SyntaxFactory.Whitespace($"{NewLine}{NewLine}"));
        }

        /// <summary>
        /// Rebuilds the constructor with one more parameter at the end and an assignment of that
        /// parameter to fieldName as the first body statement. Only the name, modifiers, parameter
        /// list, leading trivia, initializer and body carry over into the new node. Returns null
        /// when constructor is null or has neither a block body nor an expression body.
        /// </summary>
        [NotNull]
        public static ConstructorDeclarationSyntax AddConstructorParameter(
            [CanBeNull] ConstructorDeclarationSyntax constructor,
            [NotNull] string parameterType,
            [NotNull] string parameterName,
            [NotNull] string fieldName)
        {
            if (constructor is null)
            {
                return null;
            }

            // A fresh declaration is built rather than edited, so the later WithBody gives it only
            // a block body even when the source constructor used an expression body.
            var constructorWithParameters = SyntaxFactory
                .ConstructorDeclaration(constructor.Identifier.ValueText)
                .WithModifiers(constructor.Modifiers)
                .WithParameterList(
                    constructor.ParameterList.AddParameters(
                        SyntaxFactory.Parameter(
                                SyntaxFactory.Identifier(parameterName))
                            .WithType(
                                SyntaxFactory.ParseTypeName(parameterType))))
                .WithLeadingTrivia(constructor.GetLeadingTrivia());

            // The initializer keeps its kind (the base or this form) and its original arguments,
            // so the chained call is unchanged.
            if (constructor.Initializer is not null)
            {
                constructorWithParameters = constructorWithParameters.WithInitializer(SyntaxFactory
                    .ConstructorInitializer(constructor.Initializer.Kind())
                    .AddArgumentListArguments(constructor.Initializer.ArgumentList.Arguments.ToArray()));
            }

            // Built as syntax rather than parsed, so the result is fieldName = parameterName; with
            // no parsing of the names.
            ExpressionStatementSyntax assignment = SyntaxFactory.ExpressionStatement(
                SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName(fieldName),
                    SyntaxFactory.IdentifierName(parameterName)));

            // Null here means the source had no body of either kind, and the whole method then
            // returns null.
            BlockSyntax body = CreateBlockWithAssignment(constructor, assignment);

            if (body is null)
            {
                return null;
            }

            return constructorWithParameters.WithBody(body);
        }

        /// <summary>
        /// Starts from an empty-bodied constructor and folds each parameter through
        /// AddConstructorParameter, then sets exactly one access modifier. The seed always has a
        /// block body, so no step of the fold returns null. Each step inserts its assignment at
        /// index 0, so the body lists assignments in reverse order: parameters (a, b) give { fieldB
        /// = b; fieldA = a; }. getMemberName maps each parameter name to its field name. Every
        /// parameter must have a type.
        /// </summary>
        [NotNull]
        public static ConstructorDeclarationSyntax Constructor(
            SyntaxKind accessModifier,
            string className,
            IEnumerable<ParameterSyntax> parameters,
            Func<string, string> getMemberName)
        {
            return parameters.Aggregate(
                    SyntaxFactory
                        .ConstructorDeclaration(className)
                        .WithBody(SyntaxFactory.Block(new StatementSyntax[]{})),
                    (current, parameter) => AddConstructorParameter(
                        current,
                        parameter.Type!.ToString(),
                        parameter.Identifier.ValueText,
                        getMemberName(parameter.Identifier.ValueText)))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(accessModifier)))
                .WithLeadingTrivia(SummaryXmlDocumentation())
                .WithTrailingTrivia(SyntaxFactory.Whitespace($"{NewLine}{NewLine}"));
        }

        /// <summary>
        /// Block body: the assignment is inserted before the existing statements. Expression body:
        /// a new block holds the assignment followed by the expression as a statement, so Foo()
        /// =&gt; Init(); turns into { _x = x; Init(); }. With neither body, null is returned. If
        /// both are present, the expression-body branch runs last and its block is the one used.
        /// </summary>
        private static BlockSyntax CreateBlockWithAssignment(BaseMethodDeclarationSyntax constructor, ExpressionStatementSyntax assignment)
        {
            BlockSyntax body = null;

            if (constructor.Body is not null)
            {
                var statements = constructor.Body.Statements.Insert(0, assignment);

                body = constructor.Body.WithStatements(statements);
            }

            if (constructor.ExpressionBody is not null)
            {
                body = SyntaxFactory.Block(SyntaxFactory.List(
                    new[] { assignment })
                    .Add(SyntaxFactory.ExpressionStatement(constructor.ExpressionBody.Expression)));
            }

            return body;
        }

        /// <summary>
        /// Adds a new parameter to the Method Declaration.
        /// </summary>
        /// <param name="method">
        /// <para type="description">Method to be added a new parameter.</para>
        /// </param>
        /// <param name="parameterType">
        /// <para type="description">Parameter type of the new parameter.</para>
        /// </param>
        /// <param name="parameterName">
        /// <para type="description">Parameter name of the new parameter.</para>
        /// </param>
        /// <param name="defaultValue">
        /// <para type="description">Optional default value of the new parameter.</para>
        /// </param>
        /// <returns>
        /// Returns new <see cref="MethodDeclarationSyntax"/> with additional parameter.
        /// </returns>
        public static MethodDeclarationSyntax AddMethodParameter([CanBeNull] this MethodDeclarationSyntax method,
            [NotNull] string parameterType,
            [NotNull] string parameterName,
            string defaultValue)
        {
            // The parameter is built even when method is null; the final null-conditional then
            // returns null.
            var parameter = 
                SyntaxFactory.Parameter(SyntaxFactory.Identifier(parameterName))
                    .WithType(
                        SyntaxFactory.ParseTypeName(parameterType));

            // Null or empty defaultValue means no default clause. Otherwise the text is emitted as
            // written through an identifier name, so "null" or "0" prints verbatim after the
            // equals sign.
            if (!string.IsNullOrEmpty(defaultValue))
            {
                parameter = parameter.WithDefault(
                    SyntaxFactory.EqualsValueClause(SyntaxFactory.Token(SyntaxKind.EqualsToken),
                        SyntaxFactory.IdentifierName(defaultValue)));
            }

            return method?.WithParameterList(method.ParameterList.AddParameters(parameter));
        }

        /// <summary>
        /// Creates a <see cref="XmlTextSyntax"/> with a new line token.
        /// </summary>
        /// <returns>
        /// Returns new created <see cref="XmlTextSyntax"/> with a new line token.
        /// </returns>
        public static XmlTextSyntax XmlNewLineText()
        {
            // One line-feed token with no exterior trivia. Used to open generated comments and to
            // end each tag line.
            return SyntaxFactory
                .XmlText()
                .WithTextTokens(SyntaxFactory.TokenList(SyntaxFactory.XmlTextNewLine(
                    SyntaxFactory.TriviaList(), NewLine, NewLine, SyntaxFactory.TriviaList())));
        }

        /// <summary>
        /// Returns four nodes: a line feed, "/// ", the summary element and a line feed.
        /// XmlExampleElement is used only to hold the content, and its start and end tags are then
        /// replaced, so the element reads summary. Its text opens with a line feed, then each piece
        /// of the text split at line breaks as "/// " plus the piece, then a line feed and "/// "
        /// so the end tag starts on its own prefixed line.
        /// </summary>
        [NotNull]
        public static IEnumerable<XmlNodeSyntax> SummaryXmlNodes(string text = EmptyString)
        {
            return new XmlNodeSyntax[]
            {
                XmlNewLineText(),
                TripleSlashTokens(),
                SyntaxFactory.XmlExampleElement(SyntaxFactory.SingletonList<XmlNodeSyntax>(SyntaxFactory.XmlText()
                    .WithTextTokens(
                        SyntaxFactory.TokenList(
                                GetSplittedTextTokens(text))))).WithStartTag(SyntaxFactory
                    .XmlElementStartTag(SyntaxFactory.XmlName(SyntaxFactory.Identifier("summary"))))
                    .WithEndTag(
                        SyntaxFactory.XmlElementEndTag(SyntaxFactory.XmlName(SyntaxFactory.Identifier("summary")))),
                XmlNewLineText()
            };
        }

        /// <summary>
        /// Concatenates CreateParamTag output in parameter order. There is no leading line feed, so
        /// the result must follow a sequence that already ends in one, such as the summary nodes.
        /// An empty array yields no nodes.
        /// </summary>
        private static IEnumerable<XmlNodeSyntax> ParamXmlNodes(ImmutableArray<IParameterSymbol> parameters, DocumentationTextProvider textProvider = null)
        {
            return parameters.SelectMany(parameter => CreateParamTag(parameter, textProvider));
        }

        public static IEnumerable<XmlNodeSyntax> CreateParamTag(IParameterSymbol parameter, DocumentationTextProvider textProvider = null)
        {
            // A null from the provider, or no provider at all, falls back to the generic
            // description of the parameter's type from TypesDescriptionDictionary.
            string documentationText = textProvider?.GetParameterDocumentation(parameter) ?? TypesDescriptionDictionary.GetTypeDescription(parameter.Type);

            // Produces "/// ", the param element and a line feed. The start-tag name text is
            // "param " with a built-in trailing space so the name attribute is separated from it.
            // The end tag uses plain "param", which is the text GetElementsAndIndexWithTag matches
            // against when AddParamTag later looks for param tags. Single-line text stays inline,
            // as in <param name="x">The name.</param>; text with line breaks uses the same
            // multi-line layout as summary.
            return new XmlNodeSyntax[]
                   {
                       TripleSlashTokens(),
                       SyntaxFactory.XmlExampleElement(
                               SyntaxFactory.SingletonList<XmlNodeSyntax>(
                                   SyntaxFactory.XmlText().WithTextTokens(
                                       SyntaxFactory.TokenList(
                                           GetParamsTextTokens(documentationText)))))
                           .WithStartTag(SyntaxFactory.XmlElementStartTag(SyntaxFactory.XmlName(
                                   SyntaxFactory.Identifier(
                                       SyntaxFactory.TriviaList(),
                                       SyntaxKind.ParamKeyword,
                                       "param ",
                                       "param ",
                                       SyntaxFactory.TriviaList())))
                               .WithAttributes(SyntaxFactory.SingletonList<XmlAttributeSyntax>(
                                   SyntaxFactory.XmlNameAttribute(
                                       SyntaxFactory.XmlName(SyntaxFactory.Identifier("name")),
                                       SyntaxFactory.Token(SyntaxKind.DoubleQuoteToken),
                                       SyntaxFactory.IdentifierName(parameter.Name),
                                       SyntaxFactory.Token(SyntaxKind.DoubleQuoteToken)))))
                           .WithEndTag(SyntaxFactory.XmlElementEndTag(SyntaxFactory.XmlName(
                                   SyntaxFactory.Identifier(
                                       SyntaxFactory.TriviaList(),
                                       SyntaxKind.ParamKeyword,
                                       "param",
                                       "param",
                                       SyntaxFactory.TriviaList())))),
                       XmlNewLineText()
                   };
        }

        /// <summary>
        /// One literal of a single space carrying "///" as documentation-exterior trivia, so it
        /// prints as "/// " and starts a line before an element.
        /// </summary>
        public static XmlNodeSyntax TripleSlashTokens()
        {
            return SyntaxFactory.XmlText().WithTextTokens(SyntaxFactory.TokenList(SyntaxFactory.XmlTextLiteral(
                SyntaxFactory.TriviaList(SyntaxFactory.DocumentationCommentExterior(TripleSlash)),
                Whitespace,
                Whitespace,
                SyntaxFactory.TriviaList())));
        }

        /// <summary>
        /// Creates <see cref="XmlNodeSyntax"/> for <c>returns</c> tag.
        /// </summary>
        /// <returns>
        /// Returns collection of <see cref="XmlNodeSyntax"/>, containing <c>returns</c> tag.
        /// </returns>
        public static IEnumerable<XmlNodeSyntax> ReturnsXmlNodes(ITypeSymbol typeSymbol = default, string returnsText = EmptyString, DocumentationTextProvider textProvider = default)
        {
            // A non-empty returnsText wins. Otherwise the provider's text, trimmed, is used, and
            // without a provider the generic description of typeSymbol is used.
            var text = returnsText;

            if (string.IsNullOrEmpty(text))
            {
                text = textProvider?.GetTypeDocumentation(typeSymbol).Trim() ?? TypesDescriptionDictionary.GetTypeDescription(typeSymbol);
            }

            // Shape is "/// ", the returns element (same tag-replacement trick and split-text
            // layout as summary) and a line feed. There is no leading line feed, so it must follow
            // a sequence that ends with one.
            return new XmlNodeSyntax[]
            {
                SyntaxFactory.XmlText().WithTextTokens(
                    SyntaxFactory.TokenList(
                        SyntaxFactory.XmlTextLiteral(
                            SyntaxFactory.TriviaList(
                                SyntaxFactory.DocumentationCommentExterior(TripleSlash)), Whitespace, Whitespace,
                            SyntaxFactory.TriviaList()))),
                SyntaxFactory.XmlExampleElement(
                        SyntaxFactory.SingletonList<XmlNodeSyntax>(
                            SyntaxFactory.XmlText()
                                .WithTextTokens(
                                    SyntaxFactory.TokenList(GetSplittedTextTokens(text)))))
                    .WithStartTag(
                        SyntaxFactory.XmlElementStartTag(
                            SyntaxFactory.XmlName(
                                SyntaxFactory.Identifier("returns"))))
                    .WithEndTag(
                        SyntaxFactory.XmlElementEndTag(
                            SyntaxFactory.XmlName(
                                SyntaxFactory.Identifier("returns")))),
                XmlNewLineText()
            };
        }

        /// <summary>
        /// Classes, structs and other type declarations get only the summary. Positional records
        /// with at least one parameter also get a param tag for each parameter the semantic model
        /// resolves; unresolved ones are skipped. No text provider is passed, so param texts always
        /// come from TypesDescriptionDictionary.
        /// </summary>
        public static SyntaxTrivia TypeXmlDocumentation(
            BaseTypeDeclarationSyntax typeSyntax, string summaryText, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var nodes = SummaryXmlNodes(summaryText);

            if (typeSyntax is RecordDeclarationSyntax { ParameterList: { } } recordDeclaration
                && recordDeclaration.ParameterList.Parameters.Any())
            {
                ImmutableArray<IParameterSymbol> parameters = recordDeclaration.ParameterList.Parameters
                    .Select(x => semanticModel.GetDeclaredSymbol(x, cancellationToken)).Where(x => x != null)
                    .ToImmutableArray();

                nodes = nodes.Concat(ParamXmlNodes(parameters));
            }

            return SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(nodes)));
        }

        /// <summary>
        /// Changes field type for the provided field.
        /// </summary>
        /// <param name="field">
        /// <para type="description">Field syntax.</para>
        /// </param>
        /// <param name="type">
        /// <para type="description">New field type.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static SyntaxNode ChangeFieldType(FieldDeclarationSyntax field, string type)
        {
            // Changes the declared type shared by all variables in the declaration; a null field
            // gives null. GetParsedType's trailing space keeps the type separated from the first
            // variable name.
            return field is null ? null : field.WithDeclaration(field.Declaration.WithType(GetParsedType(type)));
        }

        /// <summary>
        /// Changes property type for the provided property.
        /// </summary>
        /// <param name="property">
        /// <para type="description">Property syntax.</para>
        /// </param>
        /// <param name="type">
        /// <para type="description">New property type.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static SyntaxNode ChangePropertyType(PropertyDeclarationSyntax property, string type)
        {
            // The new type takes the old type's leading and trailing trivia, which replaces the
            // space GetParsedType added, so the original spacing around the type is kept. A null
            // property gives null.
            return property?.WithType(GetParsedType(type).WithTriviaFrom(property.Type));
        }

        /// <summary>
        /// Changes parameter type for the provided parameter.
        /// </summary>
        /// <param name="parameter">
        /// <para type="description">Parameter syntax.</para>
        /// </param>
        /// <param name="newType">
        /// <para type="description">The new type string.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static SyntaxNode ChangeParameterType(ParameterSyntax parameter, string newType)
        {
            // Returns null both for a null parameter and for a parameter without a type, such as
            // an implicitly typed lambda parameter, so callers cannot tell the two cases apart.
            return parameter?.Type is null ? null : parameter.WithType(GetParsedType(newType));
        }

        /// <summary>
        /// Creates using directive for provided string.
        /// </summary>
        /// <param name="usingNamespace">
        /// <para type="description">Using namespace/class name.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="SyntaxNode" />.</para>
        /// </returns>
        public static UsingDirectiveSyntax UsingDirective(string usingNamespace)
        {
            // The namespace text is parsed as a name, so a dotted text such as "System.Linq"
            // becomes a qualified name in the directive.
            return SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(usingNamespace));
        }

        /// <summary>
        /// With a receiver, for example the expression items and "Clear", the result is
        /// items.Clear(). The argument list is always empty.
        /// </summary>
        [NotNull]
        public static InvocationExpressionSyntax CreateSimpleInvocation([CanBeNull] this ExpressionSyntax instance, string methodName)
        {
            // The instance may be null, as marked; the method is then called without a receiver.
            return SyntaxFactory.InvocationExpression(instance is null
                ? SyntaxFactory.IdentifierName(methodName)
                : SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, instance, SyntaxFactory.IdentifierName(methodName)));
        }

        /// <summary>
        /// Gives var name = expression; with "var" built as an identifier token of the var keyword
        /// kind, since var is contextual and is written as a type name.
        /// </summary>
        [NotNull]
        public static LocalDeclarationStatementSyntax LocalDeclaration(string varName, ExpressionSyntax creationExpression)
        {
            return SyntaxFactory.LocalDeclarationStatement(SyntaxFactory
                .VariableDeclaration(SyntaxFactory.IdentifierName(SyntaxFactory.Identifier(
                    SyntaxFactory.TriviaList(),
                    SyntaxKind.VarKeyword,
                    VarKeyword,
                    VarKeyword,
                    SyntaxFactory.TriviaList())))
                .WithVariables(SyntaxFactory.SingletonSeparatedList(SyntaxFactory
                    .VariableDeclarator(SyntaxFactory.Identifier(varName))
                    .WithInitializer(SyntaxFactory.EqualsValueClause(creationExpression)))));
        }

        /// <summary>
        /// The text is parsed as a full expression, so "count" becomes an identifier argument and
        /// "a + b" a binary expression.
        /// </summary>
        [NotNull]
        public static ArgumentSyntax CreateArgument(string text)
        {
            return SyntaxFactory.Argument(SyntaxFactory.ParseExpression(text));
        }

        /// <summary>
        /// For example ("Point", "Create", (int x, int y)) gives public static Point Create(int x,
        /// int y) =&gt; new(x, y); each parameter is passed to the target-typed new by name, in
        /// declaration order.
        /// </summary>
        [NotNull]
        public static MethodDeclarationSyntax CreateMethod(string returnTypeName, string methodName, ParameterListSyntax parameters)
        {
            return SyntaxFactory.MethodDeclaration(
                    SyntaxFactory.IdentifierName(returnTypeName), SyntaxFactory.Identifier(methodName))
                .WithModifiers(SyntaxFactory.TokenList(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword),
                    SyntaxFactory.Token(SyntaxKind.StaticKeyword)))
                .WithParameterList(parameters)
                .WithExpressionBody(SyntaxFactory.ArrowExpressionClause(
                    SyntaxFactory.ImplicitObjectCreationExpression()
                        .WithArgumentList(
                            SyntaxFactory.ArgumentList(
                                SyntaxFactory.SeparatedList(
                                    parameters.Parameters.Select(x => CreateArgument(x.Identifier.ValueText)))))))
                .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken));
        }

        /// <summary>
        /// Produces public void methodName(parameterType parameterName) =&gt; bodyExpression; as an
        /// expression-bodied method with exactly one parameter.
        /// </summary>
        [NotNull]
        public static MethodDeclarationSyntax PropertyInitializeMethod(ExpressionSyntax bodyExpression, string methodName, string parameterType, string parameterName)
        {
            return SyntaxFactory.MethodDeclaration(
                    SyntaxFactory.PredefinedType(SyntaxFactory.Token(SyntaxKind.VoidKeyword)),
                    SyntaxFactory.Identifier(methodName))
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                .WithParameterList(
                    SyntaxFactory.ParameterList(
                        SyntaxFactory.SingletonSeparatedList(
                            SyntaxFactory.Parameter(SyntaxFactory.Identifier(parameterName))
                                .WithType(SyntaxFactory.IdentifierName(parameterType)))))
                .WithExpressionBody(SyntaxFactory.ArrowExpressionClause(bodyExpression))
                .WithSemicolonToken(SyntaxFactory.Token(SyntaxKind.SemicolonToken));
        }

        /// <summary>
        /// Removes xml documentation tag from the <see cref="MemberDeclarationSyntax" />.
        /// </summary>
        /// <param name="member">
        /// <para type="description">Member in which to remove the tag.</para>
        /// </param>
        /// <param name="isExpectedTag">
        /// <para type="description">Func, selector method to search for expected <see cref="XmlNodeSyntax"/>.</para>
        /// </param>
        /// <returns>
        /// <para type="description">Updated <see cref="MemberDeclarationSyntax" />.</para>
        /// </returns>
        [NotNull]
        public static MemberDeclarationSyntax RemoveXmlDocTag([NotNull] this MemberDeclarationSyntax member, Func<XmlNodeSyntax, bool> isExpectedTag)
        {
            // An array is used so each node can look one position ahead by index.
            var documentationsXmlNodes = member.GetDocumentationsXmlNodes().ToArray();

            var nodes = documentationsXmlNodes
                .Select((node, i) =>
                {
                    // Returns null when the current node is the last one, so isExpectedTag can
                    // receive null and must accept it.
                    XmlNodeSyntax TryGetNextNode()
                    {
                        return documentationsXmlNodes.Length > i + 1 ? documentationsXmlNodes[i + 1] : null;
                    }

                    // A matching element is dropped together with the text node directly before
                    // it, which holds that line's "///" prefix text, so no empty prefix is left
                    // behind. The line feed after the element stays, and other text nodes are
                    // kept.
                    if (node is XmlElementSyntax xml && isExpectedTag(xml) || node is XmlTextSyntax && isExpectedTag(TryGetNextNode()))
                    {
                        return null;
                    }

                    return node;
                })
                .Where(x => x is not null);

            // The filtered nodes replace the member's whole leading trivia as one documentation
            // comment, even when nothing matched.
            return member.WithLeadingTrivia(SyntaxFactory.Trivia(
                SyntaxFactory.DocumentationCommentTrivia(
                    SyntaxKind.SingleLineDocumentationCommentTrivia,
                    SyntaxFactory.List(nodes))));
        }

        /// <summary>
        /// Splits on runs of CR and LF, so blank lines collapse: "a\r\n\r\nb" gives the pieces "a"
        /// and "b". Each piece becomes a literal of a space plus the piece, carrying "///" exterior
        /// trivia. Empty text gives one empty piece, so one prefix literal is still emitted.
        /// </summary>
        private static IEnumerable<SyntaxToken> GetSplittedText(string text)
        {
            return Regex.Split(text, NewLineRegExpPattern)
                .Select(x => SyntaxFactory.XmlTextLiteral(
                    SyntaxFactory.TriviaList(SyntaxFactory.DocumentationCommentExterior(TripleSlash)),
                    $"{Whitespace}{x}",
                    $"{Whitespace}{x}",
                    SyntaxFactory.TriviaList()));
        }

        /// <summary>
        /// Wraps the split pieces with an opening line feed, so content starts below the start tag,
        /// and with a closing line feed plus "/// ", so the end tag begins on its own prefixed
        /// line.
        /// </summary>
        private static IEnumerable<SyntaxToken> GetSplittedTextTokens(string text)
        {
            return new[]
                {
                    SyntaxFactory.XmlTextNewLine(
                        SyntaxFactory.TriviaList(),
                        NewLine,
                        NewLine,
                        SyntaxFactory.TriviaList())
                }
                .Concat(GetSplittedText(text))
                .Concat(new[]
                {
                    SyntaxFactory.XmlTextNewLine(
                        SyntaxFactory.TriviaList(),
                        NewLine,
                        NewLine,
                        SyntaxFactory.TriviaList()),
                    SyntaxFactory.XmlTextLiteral(
                        SyntaxFactory.TriviaList(SyntaxFactory.DocumentationCommentExterior(TripleSlash)),
                        Whitespace, Whitespace,
                        SyntaxFactory.TriviaList())
                });
        }

        /// <summary>
        /// Text with any CR or LF goes through the multi-line layout. Otherwise it becomes one
        /// literal without exterior trivia, placed inline between the param tags.
        /// </summary>
        private static IEnumerable<SyntaxToken> GetParamsTextTokens(string typeDescription)
        {
            return Regex.Matches(typeDescription, NewLineRegExpPattern).Count > 0 
                ? GetSplittedTextTokens(typeDescription) 
                : new[] { SyntaxFactory.XmlTextLiteral(
                    SyntaxFactory.TriviaList(), 
                    typeDescription, 
                    typeDescription, 
                    SyntaxFactory.TriviaList()) };
        }

        /// <summary>
        /// The appended space becomes trailing trivia of the parsed name, which keeps it apart from
        /// the following identifier when the name is put in front of a variable or parameter name.
        /// </summary>
        private static NameSyntax GetParsedType(string type)
        {
            return SyntaxFactory.ParseName(type + Whitespace);
        }
    }
}
