/*
 * Uses the same summary tags as the empty parser, but the flag turns the match to blank tags that
 * do have documentation text.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

public class XmlDocFillSummaryTagParser : AbstractXmlDocTagParser
{
    protected override string[] TagNames => new[] {"summary"};

    protected override bool ReturnTrueIfSuitableXmlDocumentationExist => true;
}
