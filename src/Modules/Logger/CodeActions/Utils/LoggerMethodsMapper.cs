/*
 * Maps Serilog level method names to their Microsoft ILogger counterparts, for example Verbose to
 * LogTrace and Fatal to LogCritical.
 */
using System.Collections.Generic;

namespace Norrador.Core.Analyzers.Modules.Logger.CodeActions.Utils;

public static class LoggerMethodsMapper
{
    private static readonly Dictionary<string, string> MethodsDictionary = new()
    {
        { "Fatal", "LogCritical" },
        { "Debug", "LogDebug" },
        { "Error", "LogError" },
        { "Information", "LogInformation" },
        { "Verbose", "LogTrace" },
        { "Warning", "LogWarning" }
    };

    /// <summary>
    /// The lookup is case-sensitive. Unknown names such as Write give an empty string, which
    /// LoggerExpressionModifier turns into a null result.
    /// </summary>
    public static string Map(string serilogName) =>
        MethodsDictionary.TryGetValue(serilogName, out var microsoftName)
            ? microsoftName
            : string.Empty;
}
