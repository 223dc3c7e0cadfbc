/*
 * Flags IEntityId types that declare both UpdateDate and UpdateUserId but do not inherit
 * IUpdateAuditSecure; no property name is forbidden.
 */
using System.Collections.Generic;
using System.Linq;
using Norrador.Core.Analyzers.Modules.Types.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers
{
    public class UpdateAuditSecureParser : AbstractEntityIdImplementationParser
    {
        protected override IEnumerable<string> ExistsPropertyNames => new[] { "UpdateDate", "UpdateUserId" };
        protected override IEnumerable<string> NotExistsPropertyNames => Enumerable.Empty<string>();

        protected override string ShouldInheritFrom { get; } = "IUpdateAuditSecure";
    }
}
