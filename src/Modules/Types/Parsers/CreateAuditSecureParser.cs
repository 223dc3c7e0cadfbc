/*
 * Flags IEntityId types that declare both CreateDate and CreateUserId but do not inherit
 * ICreateAuditSecure; no property name is forbidden.
 */
using System.Collections.Generic;
using System.Linq;
using Norrador.Core.Analyzers.Modules.Types.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers
{
    public class CreateAuditSecureParser : AbstractEntityIdImplementationParser
    {
        protected override IEnumerable<string> ExistsPropertyNames => new[] { "CreateDate", "CreateUserId" };
        protected override IEnumerable<string> NotExistsPropertyNames => Enumerable.Empty<string>();

        protected override string ShouldInheritFrom { get; } = "ICreateAuditSecure";
    }
}
