/*
 * Builds a new Solution by applying a set of per-document change models to a starting solution.
 * Each model's document is edited first: its valid node replacements are applied, and then a using
 * directive is added if the model asks for one. All these edits are awaited together through
 * WhenAllAsync. The resulting syntax roots are then copied one at a time into the starting
 * solution. Because Roslyn solutions are immutable, each step makes a new solution instead of
 * changing the old one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Models;

namespace Norrador.Core.Analyzers.Services;

/// <summary>
/// Сервис внесения изменений в решение.
/// </summary>
public class ChangeSolutionService
{
    private readonly IEnumerable<DocumentChangeModel> _changeModels;
    private readonly Solution _solution;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="solution">Решение.</param>
    /// <param name="changeModels">Модели изменений.</param>
    public ChangeSolutionService(Solution solution, IEnumerable<DocumentChangeModel> changeModels)
    {
        _solution = solution;
        _changeModels = changeModels;
    }

    /// <summary>
    /// Получает измененное решение.
    /// </summary>
    /// <param name="cancellationToken">Токен отмены.</param>
    public async Task<Solution> GetChangedSolutionAsync(CancellationToken cancellationToken)
    {
        var changedDocuments = await _changeModels
            .Select(x => ChangeDocumentAsync(x, cancellationToken))
            .WhenAllAsync()
            .ConfigureAwait(false);

        var changedSolution = _solution;
        // Each edited document was derived from the original solution, so only its root is carried
        // over, looked up by id in the accumulating solution; this lets edits to separate
        // documents combine, while a later root for the same document id replaces an earlier one.
        foreach (var (newDocument, newRoot) in changedDocuments)
        {
            // A document without a syntax root is skipped and stays unchanged.
            if (newRoot == null)
            {
                continue;
            }

            changedSolution = changedSolution?
                .GetDocument(newDocument.Id)?
                .WithSyntaxRoot(newRoot)
                .Project
                .Solution;
        }

        return changedSolution;
    }

    private static async Task<(Document document, SyntaxNode? node)> ChangeDocumentAsync(
        DocumentChangeModel model, CancellationToken cancellationToken)
    {
        var newDocument = await GetChangedDocumentAsync(model, cancellationToken).ConfigureAwait(false);
        var newRoot = await newDocument.GetSyntaxRootAsync(cancellationToken).ConfigureAwait(false);
        return (newDocument, newRoot);
    }

    private static async Task<Document> GetChangedDocumentAsync(
        DocumentChangeModel model, CancellationToken cancellationToken)
    {
        var document = await model.Document
            .Change(editor =>
            {
                foreach (var syntaxChangeModel in model.Nodes)
                {
                    if (!syntaxChangeModel.IsValid())
                    {
                        continue;
                    }

                    // WithTriviaFrom copies the original node's leading and trailing trivia
                    // (whitespace, comments) onto the replacement, so the surrounding formatting
                    // survives; models failing IsValid are skipped.
                    editor.ReplaceNode(syntaxChangeModel.OriginalNode,
                        syntaxChangeModel.ChangedNode
                            .WithTriviaFrom(syntaxChangeModel.OriginalNode)
                    );
                }
            }, cancellationToken)
            .ConfigureAwait(false);

        // The using directive is added to the already-edited document, so it combines with the
        // node replacements.
        if (!string.IsNullOrEmpty(model.NeededUsing))
        {
            document = await document
                .AddUsingsIfNotExist(cancellationToken, model.NeededUsing)
                .ConfigureAwait(false);
        }

        return document;
    }
}
