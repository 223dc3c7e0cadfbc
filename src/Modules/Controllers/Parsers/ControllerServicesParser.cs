/*
 * Flags controller methods whose bodies make more than one outermost call. Methods are skipped
 * when their return type is Task or FileStreamResult, whether bare or wrapped in a task.
 * IsDesiredNode checks the return type before the enclosing class, so a method with an ignored
 * type is rejected before IsController runs. GetNodes supplies no child nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Controllers.Parsers
{
    public class ControllerServicesParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Entries are compared with a plain type name: either the type's MetadataName or, for a
        /// task, the Name of its inner type.
        /// </summary>
        private static readonly string[] IgnoredMethodReturnTypes = new[]
        {
            "Task",
            "FileStreamResult",
        };

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
            => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not MethodDeclarationSyntax method)
            {
                return false;
            }

            // Метод может быть как Task<Type>, так и Type (не только же асинхронные методы обработчики).
            var type = semanticModel.GetNodeTypeSymbol(method, cancellationToken);

            if (type is null || IsIgnoredType(type, semanticModel))
            {
                return false;
            }

            // Есть проблема определения класса/контроллера через символы: может вернуться символ родительского класса.
            var controller = method.FindFirstParent<ClassDeclarationSyntax>();

            if (controller is null || !controller.IsController(semanticModel, cancellationToken))
            {
                return false;
            }

            // Only outermost calls are counted; a call nested anywhere inside another call,
            // including inside a lambda argument, is skipped. Example: _a.Load(); return
            // Ok(_b.Map(x)); counts Load and Ok, which gives 2, so the method matches.
            var invocationsCount = method
                .DescendantNodes()
                .OfType<InvocationExpressionSyntax>()
                .Count(x => x.Parent.FindFirstParent<InvocationExpressionSyntax>() is null);

            return invocationsCount > 1;
        }

        private static bool IsIgnoredType(ITypeSymbol typeSymbol, SemanticModel semanticModel)
        {
            var typeName = typeSymbol.MetadataName;

            var innerType = typeSymbol.GetTypeArguments().FirstOrDefault();

            // Example: Task<FileStreamResult> has MetadataName Task`1, so the inner name
            // FileStreamResult is used instead and the method is ignored. A bare Task has no type
            // argument, keeps its MetadataName Task, and is also ignored. Task<IActionResult>
            // yields IActionResult, which is not ignored.
            if (typeSymbol.IsTask(semanticModel) && innerType is not null)
            {
                typeName = innerType.Name;
            }

            return IgnoredMethodReturnTypes.Contains(typeName);
        }
    }
}
