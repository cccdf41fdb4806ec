// Shows one of several contents: each ContentSelectorItem child is numbered in order, and only
// the one at SelectedContentIndex is rendered. Written from its caller (ServiceGroupsPage).
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

public class ContentSelector : ComponentBase
{
    [Parameter] public int SelectedContentIndex { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    readonly List<ContentSelectorItem> items = new();

    internal int Register(ContentSelectorItem item)
    {
        if (!items.Contains(item))
            items.Add(item);
        return items.IndexOf(item);
    }

    internal void Unregister(ContentSelectorItem item) => items.Remove(item);

    internal bool IsSelected(ContentSelectorItem item) => items.IndexOf(item) == SelectedContentIndex;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ContentSelector>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

public class ContentSelectorItem : ComponentBase, IDisposable
{
    [CascadingParameter] public ContentSelector Selector { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void OnInitialized()
    {
        Selector?.Register(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Selector == null || Selector.IsSelected(this))
            builder.AddContent(0, ChildContent);
    }

    public void Dispose()
    {
        Selector?.Unregister(this);
    }
}
