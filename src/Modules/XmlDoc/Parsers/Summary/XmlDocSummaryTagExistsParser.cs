/*
 * Configures the shared tag parser base to look for a summary tag, with CheckOnlyExisting switched
 * on.
 */
using Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.XmlDoc.Parsers.Summary
{
    public class XmlDocSummaryTagExistsParser : AbstractXmlDocTagParser
    {
        protected override string[] TagNames { get; } = { "summary" };

        protected override bool CheckOnlyExisting { get; } = true;
    }
}
