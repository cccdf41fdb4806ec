using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// The busy overlay the layouts put on every page (&lt;BusyPanel /&gt;): it shows the state of the
/// shared BusyPanelService while IsBusy (title, icon, text, custom controls) and its buttons.
/// Cancel cancels CancellationSource; button 1 and 2 complete tcs_HideOperationForm with 1 or 2,
/// which is how the service's prompts (Done, OK/Cancel) learn which one was pressed.
/// </summary>
public class BusyPanel : ComponentBase, IBusyPanelUpdateListener, IDisposable
{
    [Inject] BusyPanelService Service { get; set; }

    ElementReference button1;
    ElementReference button2;

    protected override void OnInitialized() => Service.RegisterListener(this);

    public void Dispose() => Service.UnregisterListener(this);

    public void OnUpdate() => _ = InvokeAsync(StateHasChanged);

    public async Task focus(IBusyPanelUpdateListener.FocusTargets target)
    {
        await InvokeAsync(StateHasChanged);
        if (target == IBusyPanelUpdateListener.FocusTargets.Button1 && Service.Button1IsVisible)
            await button1.FocusAsync();
        else if (target == IBusyPanelUpdateListener.FocusTargets.Button2 && Service.Button2IsVisible)
            await button2.FocusAsync();
    }

    void cancel()
    {
        Service.IsCanceling = true;
        Service.CancellationSource?.Cancel();
    }

    static string iconOf(OperationIcons icon) => icon switch
    {
        OperationIcons.Success => Icons.Material.Filled.CheckCircle,
        OperationIcons.Information => Icons.Material.Filled.Info,
        OperationIcons.Question => Icons.Material.Filled.Help,
        OperationIcons.Exclamation or OperationIcons.Warning => Icons.Material.Filled.Warning,
        OperationIcons.Error => Icons.Material.Filled.Error,
        OperationIcons.Abort => Icons.Material.Filled.Cancel,
        OperationIcons.Save => Icons.Material.Filled.Save,
        OperationIcons.Delete => Icons.Material.Filled.Delete,
        OperationIcons.Key => Icons.Material.Filled.Key,
        _ => null
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Service.IsBusy)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "busy_panel");
        builder.AddAttribute(2, "style", "position:fixed; inset:0; z-index:2000; display:flex; align-items:center; justify-content:center; background-color:rgba(0,0,0,0.6);");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "busy_panel_box");
        builder.AddAttribute(5, "style", "min-width:320px; max-width:650px; padding:20px; border-radius:10px; background-color:var(--mud-palette-surface); color:var(--mud-palette-text-primary); display:flex; flex-direction:column; gap:12px;");
        if (!string.IsNullOrEmpty(Service.Title))
        {
            builder.OpenElement(6, "h3");
            builder.AddContent(7, Service.Title);
            builder.CloseElement();
        }
        builder.AddContent(8, Service.CustomHeaderControl);
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "style", "display:flex; align-items:center; gap:12px;");
        if (Service.OperationIcon == OperationIcons.Loading)
        {
            builder.OpenComponent<MudProgressCircular>(11);
            builder.AddComponentParameter(12, "Indeterminate", true);
            builder.CloseComponent();
        }
        else if (iconOf(Service.OperationIcon) is string icon)
        {
            builder.OpenComponent<MudIcon>(13);
            builder.AddComponentParameter(14, "Icon", icon);
            builder.AddComponentParameter(15, "Size", Size.Large);
            builder.CloseComponent();
        }
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "busy_panel_text");
        builder.AddAttribute(18, "style", "white-space:pre-wrap;");
        builder.AddContent(19, Service.Text);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddContent(20, Service.CustomBodyControl);

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "style", "display:flex; justify-content:flex-end; gap:10px;");
        if (Service.IsCancellable)
        {
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "class", "mud-button-root mud-button mud-button-outlined");
            builder.AddAttribute(25, "disabled", Service.IsCanceling);
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, cancel));
            builder.AddContent(27, Service.IsCanceling ? "Canceling..." : "Cancel");
            builder.CloseElement();
        }
        if (Service.Button1IsVisible)
        {
            builder.OpenElement(28, "button");
            builder.AddAttribute(29, "class", "mud-button-root mud-button mud-button-filled mud-button-filled-primary");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Service.tcs_HideOperationForm.TrySetResult(1)));
            builder.AddElementReferenceCapture(31, r => button1 = r);
            builder.AddContent(32, Service.Button1Text);
            builder.CloseElement();
        }
        if (Service.Button2IsVisible)
        {
            builder.OpenElement(33, "button");
            builder.AddAttribute(34, "class", "mud-button-root mud-button mud-button-filled mud-button-filled-primary");
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Service.tcs_HideOperationForm.TrySetResult(2)));
            builder.AddElementReferenceCapture(36, r => button2 = r);
            builder.AddContent(37, Service.Button2Text);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
