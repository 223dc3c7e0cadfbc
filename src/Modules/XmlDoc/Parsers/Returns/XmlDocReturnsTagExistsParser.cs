/*
 * Configures the shared tag parser base to look for a returns tag, with CheckOnlyExisting switched
 * on.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Returns
{
    public class XmlDocReturnsTagExistsParser : AbstractXmlDocTagParser
    {
        protected override string[] TagNames { get; } = { "returns" };

        protected override bool CheckOnlyExisting { get; } = true;
    }
}
