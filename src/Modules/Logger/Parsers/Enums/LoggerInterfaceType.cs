namespace Norrador.Core.Analyzers.Modules.Logger.Parsers.Enums;

/// <summary>
/// Типы интерфейсов логгера
/// </summary>
public enum LoggerInterfaceType
{
    /// <summary>
    /// Интерфейс логгера Serilog
    /// </summary>
    Serilog,

    /// <summary>
    /// Интерфейс логгера Microsoft
    /// </summary>
    Microsoft
}
