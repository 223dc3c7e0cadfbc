/*
 * Applies the base rules to summary tags, reporting blank ones that have no documentation text.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

public class XmlDocEmptySummaryTagParser : AbstractXmlDocTagParser
{
    protected override string[] TagNames => new[] {"summary"};
}
