/*
 * Checks param tags with the base rules: a blank tag is reported when no documentation text is
 * found.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.EmptyTags;

public class XmlDocEmptyParamsTagParser : AbstractXmlDocTagParser
{
    protected override string[] TagNames => new[] {"param"};
}
