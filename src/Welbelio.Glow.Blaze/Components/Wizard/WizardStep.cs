// One step of a Wizard: its name and icon (SVG path markup) for the header, its content, which
// Back/Next buttons it shows, and the OnExit handler the wizard asks before leaving it.
// Written from its callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Base.GUI.Components.Wizard;

public class WizardStep : ComponentBase, IDisposable
{
    /// <summary>
    /// Asked before the wizard leaves this step: <paramref name="prev"/> is the step being left,
    /// <paramref name="cur"/> the one to show (null when the last step finishes); returning false
    /// keeps the wizard on this step.
    /// </summary>
    public delegate Task<bool> OnExitDelegete(WizardStep prev, WizardStep cur, bool forward);

    [CascadingParameter] public Wizard Wizard { get; set; }

    [Parameter] public string Name { get; set; }
    [Parameter] public string Icon { get; set; }
    [Parameter] public bool? HasGoBack { get; set; }
    [Parameter] public bool? HasGoForward { get; set; }
    [Parameter] public string NextText { get; set; }
    [Parameter] public string BackText { get; set; }
    [Parameter] public OnExitDelegete OnExit { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void OnInitialized()
    {
        Wizard?.Register(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Wizard?.ActiveStep == this)
            builder.AddContent(0, ChildContent);
    }

    public void Dispose()
    {
        Wizard?.Unregister(this);
    }
}
