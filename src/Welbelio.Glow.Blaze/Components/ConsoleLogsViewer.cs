// A console-style log view for the entity pages: ConsoleLogsViewer holds the lines (the pages
// keep one instance across renders), ConsoleLogsViewerPresenter shows them in a scrolling dark
// panel. Written from their callers (AppendLines, Clear, Mark, ScrollToEnd, IsScrolledToEnd).
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

public sealed class ConsoleLogsViewer
{
    readonly List<string> lines = new();
    internal readonly string ElementId = "consolelogs_" + Guid.NewGuid().ToString("N");
    internal ConsoleLogsViewerPresenter Presenter;
    internal IJSRuntime JS => Presenter?.JS;

    internal IReadOnlyList<string> Lines => lines;

    /// <summary>
    /// Adds lines to the end. A partial batch (a replay of kept lines) is only stored; the
    /// presenter shows it on its next render instead of at once.
    /// </summary>
    public void AppendLines(IList<string> newLines, bool partial = false)
    {
        if (newLines == null)
            return;
        lock (lines)
            lines.AddRange(newLines);
        if (!partial)
            Presenter?.Refresh();
    }

    public void Clear()
    {
        lock (lines)
            lines.Clear();
        Presenter?.Refresh();
    }

    /// <summary>Adds a highlighted marker line, so a moment can be found again in the stream.</summary>
    public Task Mark(string text)
    {
        AppendLines(new[] { "-------- " + text + " --------" });
        return ScrollToEnd();
    }

    public async Task ScrollToEnd()
    {
        if (JS == null)
            return;
        await JS.InvokeVoidAsync("eval", $"(function(e){{ if(e) e.scrollTop = e.scrollHeight; }})(document.getElementById('{ElementId}'))");
    }

    /// <summary>True when the view shows its last line (or is not shown at all).</summary>
    public async Task<bool> IsScrolledToEnd()
    {
        if (JS == null)
            return true;
        return await JS.InvokeAsync<bool>("eval", $"(function(e){{ return !e || e.scrollTop + e.clientHeight >= e.scrollHeight - 4; }})(document.getElementById('{ElementId}'))");
    }
}

public sealed class ConsoleLogsViewerPresenter : ComponentBase, IDisposable
{
    [Inject] internal IJSRuntime JS { get; set; }

    [Parameter] public ConsoleLogsViewer ConsoleLogsViewer { get; set; }

    protected override void OnParametersSet()
    {
        if (ConsoleLogsViewer != null)
            ConsoleLogsViewer.Presenter = this;
    }

    internal void Refresh() => InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ConsoleLogsViewer == null)
            return;
        builder.OpenElement(0, "pre");
        builder.AddAttribute(1, "id", ConsoleLogsViewer.ElementId);
        builder.AddAttribute(2, "style", "background-color:black; color:#ddd; margin:0; padding:6px; height:100%; overflow:auto; font-family:monospace; font-size:12px; white-space:pre-wrap;");
        string text;
        lock (ConsoleLogsViewer.Lines)
            text = string.Join("\n", ConsoleLogsViewer.Lines);
        builder.AddContent(3, text);
        builder.CloseElement();
    }

    public void Dispose()
    {
        if (ConsoleLogsViewer?.Presenter == this)
            ConsoleLogsViewer.Presenter = null;
    }
}
