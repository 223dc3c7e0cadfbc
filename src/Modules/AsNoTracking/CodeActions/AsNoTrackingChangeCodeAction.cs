/*
 * Rewrites a call to AsNoTracking into AsNoTrackingWithIdentityResolution. The action holds the
 * document and the reported invocation. When applied, it looks through that invocation and its
 * descendants for the first AsNoTracking call, renames that call's method, and returns the edited
 * document.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Documents;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.AsNoTracking.CodeActions;

public class AsNoTrackingChangeCodeAction : CodeAction
{
    private const string AsNoTrackingMethodName = "AsNoTracking";
    private const string AsNoTrackingWithIdentityResolutionMethodName = "AsNoTrackingWithIdentityResolution";
    private readonly InvocationExpressionSyntax _invocation;
    private readonly Document _document;
    private readonly string? _title;

    public AsNoTrackingChangeCodeAction(
        Document document,
        InvocationExpressionSyntax invocation,
        string title)
    {
        _document = document;
        _title = title;
        _invocation = invocation;
    }

    /// <inheritdoc />
    public override string? Title => _title;

    /// <inheritdoc />
    public override string EquivalenceKey => Title;

    /// <inheritdoc />
    protected override async Task<Document> GetChangedDocumentAsync(CancellationToken cancellationToken)
    {
        // The reported node may be the outer call of a chain, such as q.AsNoTracking().Include(x
        // => x.A). The descendant search still reaches the inner AsNoTracking call; if there are
        // several, the first in tree order is renamed.
        var invocation = _invocation.DescendantNodesAndSelf()
            .OfType<InvocationExpressionSyntax>()
            .FirstOrDefault(syntax => syntax.IsInvokeMethod(AsNoTrackingMethodName));
        // If there is nothing to rename, the document is returned unchanged, so applying the
        // action changes nothing.
        if (invocation == null)
        {
            return _document;
        }

        // Only the method name changes; the receiver, arguments and the rest of the chain stay as
        // they were.
        return await _document.ReplaceNode(
            invocation,
            invocation.WithMethodName(AsNoTrackingWithIdentityResolutionMethodName),
            cancellationToken).ConfigureAwait(false);
    }
}
