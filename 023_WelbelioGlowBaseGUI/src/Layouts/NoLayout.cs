using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Base.GUI.Layouts;

/// <summary>
/// A layout that adds nothing: the page is rendered on its own.
/// </summary>
public class NoLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddContent(0, Body);
    }
}
