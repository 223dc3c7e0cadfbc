/*
 * Turns a MethodDefinition into a MethodDeclarationSyntax. ClassBuilder renders the method inside
 * a generated class in a fixed namespace, that text is parsed, and the method is picked back out
 * of the tree by name.
 */
using Norrador.Core.CodeGenerator;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Norrador.Core.Analyzers.Services
{
    public static class GeneratedSourceService
    {
        private const string ContractNamespaceName = "Norrador.Core.Analyzers.CodeGeneration";
        private const string GeneratedClassNameForGetMethod = "GeneratedClassForGetMethod";

        public static async Task<MethodDeclarationSyntax> GetMethodDeclaration(MethodDefinition method, CancellationToken cancellationToken)
        {
            var source = GetMethodSource(method);

            var syntaxTree = CSharpSyntaxTree.ParseText(source);

            var unit = await syntaxTree.GetRootAsync(cancellationToken).ConfigureAwait(false);

            // The parsed root is expected to be a CompilationUnitSyntax; for any other root, null
            // is returned.
            if (unit is not CompilationUnitSyntax)
                return null;

            // Takes the first method whose name equals method.Name, so with overloads the first
            // one in rendered order wins. The result is null when none matches.
            return unit
                .DescendantNodes()
                .OfType<MethodDeclarationSyntax>()
                .FirstOrDefault(x => x.Identifier.ValueText.Equals(method.Name));
        }

        private static string GetMethodSource(MethodDefinition method)
        {
            return ClassBuilder
                .Create(GeneratedClassNameForGetMethod, ContractNamespaceName)
                .AddMethod(method)
                .Render();
        }
    }
}
