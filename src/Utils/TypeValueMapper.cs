/*
 * Produces an expression that gives a default-like value for a Roslyn type symbol. Checks run in a
 * fixed order: the special-type table, then Guid, then enums, then non-tuple structs, and finally
 * a null literal. For example, int gives 0, long gives 0L, string gives string.Empty instead of
 * null, and a struct such as System.DateTime gives new System.DateTime().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Semantic;

namespace Norrador.Core.Analyzers.Utils;

/// <summary>
/// Маппер типов на значения по умолчанию
/// </summary>
public static class TypeValueMapper
{
    /// <summary>
    /// The literal suffixes (0u, 0L, 0ul, 0m, 0f, 0d) give the parsed expression exactly the mapped
    /// type. System.Enum and System.ValueType are themselves reference types, so null is valid for
    /// them.
    /// </summary>
    private static readonly Dictionary<SpecialType, string> SpecialTypeValues = new Dictionary<SpecialType, string>
    {
        [SpecialType.System_Enum] = "null",
        [SpecialType.System_ValueType] = "null",
        [SpecialType.System_Boolean] = "false",
        [SpecialType.System_Char] = @"'\0'",
        [SpecialType.System_SByte] = "0",
        [SpecialType.System_Byte] = "0",
        [SpecialType.System_Int16] = "0",
        [SpecialType.System_UInt16] = "0",
        [SpecialType.System_Int32] = "0",
        [SpecialType.System_UInt32] = "0u",
        [SpecialType.System_Int64] = "0L",
        [SpecialType.System_UInt64] = "0ul",
        [SpecialType.System_Decimal] = "0m",
        [SpecialType.System_Single] = "0f",
        [SpecialType.System_Double] = "0d",
        [SpecialType.System_String] = "string.Empty",
        [SpecialType.System_IntPtr] = "System.IntPtr.Zero",
        [SpecialType.System_UIntPtr] = "System.UIntPtr.Zero",
    };

    /// <summary>
    /// Получает значение по умолчанию для типа
    /// </summary>
    /// <param name="typeSymbol">Символ типа</param>
    /// <param name="semanticModel">Семантическая модель</param>
    public static ExpressionSyntax GetDefaultValueForType(ITypeSymbol typeSymbol, SemanticModel semanticModel)
    {
        // A concrete enum has SpecialType None, so it does not match the System_Enum entry and
        // falls through to the TypeKind.Enum case.
        if (SpecialTypeValues.TryGetValue(typeSymbol.SpecialType, out var specialTypeValue))
        {
            return SyntaxFactory.ParseExpression(specialTypeValue);
        }

        // Guid is tested before the struct case, so it gets Guid.Empty rather than a constructor
        // call.
        if (semanticModel.IsTypeOf<Guid>(typeSymbol))
        {
            return SyntaxFactory.ParseExpression("Guid.Empty");
        }

        switch (typeSymbol.TypeKind)
        {
            case TypeKind.Enum: return GetDefaultEnumValue(typeSymbol);
            // Non-tuple structs get a parameterless constructor call on their namespace-qualified
            // name.
            case TypeKind.Struct when !typeSymbol.IsTupleType:
                return SyntaxFactory.ParseExpression($"new {GetDisplayString(typeSymbol)}()");
        }

        // Types not matched above, including classes and interfaces, get the null literal.
        return SyntaxFactory.ParseExpression("null");
    }

    /// <summary>
    /// Получает значение по умолчанию для перечисления
    /// </summary>
    /// <param name="typeSymbol">Символ типа</param>
    private static ExpressionSyntax GetDefaultEnumValue(INamespaceOrTypeSymbol typeSymbol)
    {
        // Prefers a named member equal to zero, the runtime default of any enum; Convert.ToDecimal
        // lets every underlying type compare, a ulong above long.MaxValue included.
        var selectedEnumMemberSymbol = typeSymbol
            .GetMembers()
            .FirstOrDefault(m => m is IFieldSymbol { HasConstantValue: true } enumFieldSymbol &&
                                 Convert.ToDecimal(enumFieldSymbol.ConstantValue) == 0);

        // For enum Color { Red = 1, None = 0 } in namespace N this gives N.Color.None.
        if (selectedEnumMemberSymbol != null)
        {
            return SyntaxFactory.ParseExpression($"{GetDisplayString(typeSymbol)}.{selectedEnumMemberSymbol.Name}");
        }

        // When no member equals zero, for example { A = 1 }, a cast of 0 is used; this compiles
        // for any enum.
        return SyntaxFactory.ParseExpression($"({GetDisplayString(typeSymbol)})0");
    }

    private static string GetDisplayString(ISymbol typeSymbol)
    {
        // FullyQualifiedFormat adds a global:: prefix, and OmittedAsContaining removes it. Names
        // stay namespace-qualified (System.DateTime), so they resolve without using directives.
        var format = SymbolDisplayFormat.FullyQualifiedFormat
            .WithGlobalNamespaceStyle(SymbolDisplayGlobalNamespaceStyle.OmittedAsContaining);
        return typeSymbol.ToDisplayString(format);
    }
}
