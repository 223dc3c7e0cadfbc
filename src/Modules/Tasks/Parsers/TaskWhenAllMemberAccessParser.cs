/*
 * Configures the shared member-access parser to match the member WhenAll accessed on the name
 * Task, while CommonMemberAccessParser does the matching.
 */
using System.Collections.Generic;
using Norrador.Core.Analyzers.Abstractions.Parsers;

namespace Norrador.Core.Analyzers.Modules.Tasks.Parsers
{
    public class TaskWhenAllMemberAccessParser : CommonMemberAccessParser
    {
        protected override string InstanceName => "Task";

        protected override IEnumerable<string> MemberNames => new[] {"WhenAll"};
    }
}
