// Stand-in for the maker's Norrador.Core.CodeGenerator library, which cannot be had here: it
// holds only the members the analyzers call, and renders a class's source text from them.
using System.Collections.Generic;
using System.Text;

namespace Norrador.Core.CodeGenerator
{
    /// <summary>
    /// A public class in a namespace, rendered with its methods in the order they were added.
    /// </summary>
    public class ClassBuilder
    {
        private readonly string _className;
        private readonly string _namespaceName;
        private readonly List<MethodDefinition> _methods = new();

        private ClassBuilder(string className, string namespaceName)
        {
            _className = className;
            _namespaceName = namespaceName;
        }

        public static ClassBuilder Create(string className, string namespaceName) => new(className, namespaceName);

        public ClassBuilder AddMethod(MethodDefinition method)
        {
            _methods.Add(method);
            return this;
        }

        public string Render()
        {
            var builder = new StringBuilder()
                .AppendLine($"namespace {_namespaceName}")
                .AppendLine("{")
                .AppendLine($"    public class {_className}")
                .AppendLine("    {");
            foreach (var method in _methods)
                method.Render(builder, "        ");
            return builder.AppendLine("    }").AppendLine("}").ToString();
        }
    }
}
