/*
 * Flags IEntityId types that declare UpdateDate without UpdateUserId but do not inherit
 * IUpdateDate. A type with both properties is left to the IUpdateAuditSecure rule.
 */
using System.Collections.Generic;
using Norrador.Core.Analyzers.Modules.Types.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers
{
    public class UpdateDateParser : AbstractEntityIdImplementationParser
    {
        protected override IEnumerable<string> ExistsPropertyNames { get; } = new[] { "UpdateDate" };

        protected override IEnumerable<string> NotExistsPropertyNames { get; } = new[] { "UpdateUserId" };

        protected override string ShouldInheritFrom { get; } = "IUpdateDate";
    }
}
