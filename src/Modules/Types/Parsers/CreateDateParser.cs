/*
 * Flags IEntityId types that declare CreateDate without CreateUserId but do not inherit
 * ICreateDate. A type with both properties is left to the ICreateAuditSecure rule.
 */
using System.Collections.Generic;
using Norrador.Core.Analyzers.Modules.Types.Parsers.Abstractions;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers
{
    public class CreateDateParser : AbstractEntityIdImplementationParser
    {
        protected override IEnumerable<string> ExistsPropertyNames { get; } = new[] { "CreateDate" };

        protected override IEnumerable<string> NotExistsPropertyNames { get; } = new[] { "CreateUserId" };

        protected override string ShouldInheritFrom { get; } = "ICreateDate";
    }
}
