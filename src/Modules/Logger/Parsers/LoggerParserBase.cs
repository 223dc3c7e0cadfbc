/*
 * Holds which logger family a derived parser wants and decides whether a type symbol is an ILogger
 * from that family. It compares the type's simple name and the namespace prefix of its original
 * definition.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Modules.Logger.Parsers.Enums;

namespace Norrador.Core.Analyzers.Modules.Logger.Parsers
{
    /// <inheritdoc />
    public class LoggerParserBase
    {
        #region Consts

        protected const string SerilogNamespaceName = "Serilog";
        private const string MicrosoftNamespaceName = "Microsoft.Extensions.Logging";

        #endregion

        #region Fields

        /// <summary>
        /// Set once in the constructor; it decides which of the two namespace checks is allowed to
        /// succeed.
        /// </summary>
        private readonly LoggerInterfaceType _desiredInterfaceType;

        #endregion

        /// <inheritdoc />
        protected LoggerParserBase(LoggerInterfaceType desiredInterfaceType) => _desiredInterfaceType = desiredInterfaceType;

        #region Protected methods

        /// <summary>
        ///     Validate is type is some logger.
        /// </summary>
        protected bool IsValidLogger(ITypeSymbol typeSymbol)
        {
            if (typeSymbol is null)
                return false;

            // OriginalDefinition gives the unconstructed form, so a generic logger such as
            // ILogger<Foo> is compared by its definition's full name.
            var typeFullName = typeSymbol.OriginalDefinition.ToString();

            return typeSymbol.Name.Equals("ILogger", StringComparison.Ordinal) &&
                   (IsDesiredLogger(SerilogNamespaceName, LoggerInterfaceType.Serilog) ||
                    IsDesiredLogger(MicrosoftNamespaceName, LoggerInterfaceType.Microsoft));
            
            // Namespace and configured family must both agree: with Serilog configured,
            // Serilog.ILogger passes but Microsoft.Extensions.Logging.ILogger fails.
            bool IsDesiredLogger(string namespaceName, LoggerInterfaceType interfaceType)
                => typeFullName.StartsWith(namespaceName, StringComparison.Ordinal) &&
                   _desiredInterfaceType == interfaceType;
        }
        #endregion

    }
}
