namespace Norrador.Core.Analyzers;

/// <summary>
/// Коды инспекций кода, на которые ссылаются через nameof.
/// </summary>
public enum DiagnosticIds
{
    NORRADOR03003,
    NORRADOR03007,
    NORRADOR05002,
    NORRADOR14001,
    NORRADOR14002
}
