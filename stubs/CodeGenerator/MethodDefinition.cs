// Stand-in for the maker's Norrador.Core.CodeGenerator library, which cannot be had here: it
// holds only the members the analyzers call, and renders a method's source text from them.
using System.Collections.Generic;
using System.Text;

namespace Norrador.Core.CodeGenerator
{
    /// <summary>
    /// A public method to render: its signature and its body statements, one per line.
    /// </summary>
    public class MethodDefinition
    {
        private readonly string _returnType;
        private readonly string _parameters;
        private readonly List<string> _statements = new();

        private MethodDefinition(string returnType, string name, string parameters)
        {
            _returnType = returnType;
            Name = name;
            _parameters = parameters;
        }

        public string Name { get; }

        public static MethodDefinition Create(string returnType, string name, string parameters) =>
            new(returnType, name, parameters);

        /// <summary>
        /// The statement is written exactly as given; no semicolon is added.
        /// </summary>
        public MethodDefinition AddStatement(string statement)
        {
            _statements.Add(statement);
            return this;
        }

        public MethodDefinition AddStatements(string[] statements)
        {
            _statements.AddRange(statements);
            return this;
        }

        /// <summary>
        /// Renders as a blank line.
        /// </summary>
        public MethodDefinition AddEmptyStatement() => AddStatement(string.Empty);

        internal void Render(StringBuilder builder, string indent)
        {
            builder.AppendLine($"{indent}public {_returnType} {Name}({_parameters})").AppendLine($"{indent}{{");
            foreach (var statement in _statements)
                builder.AppendLine(statement.Length == 0 ? string.Empty : $"{indent}    {statement}");
            builder.AppendLine($"{indent}}}");
        }
    }
}
