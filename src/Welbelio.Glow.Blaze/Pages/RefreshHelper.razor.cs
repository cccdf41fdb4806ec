/*
 * Serves a bare page with no layout that shows a centered, indeterminate progress spinner and then
 * sends the browser back one history entry, so visiting it briefly shows a loader and returns the
 * user to the page they came from.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Pages;

[Layout(typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout))]
[Route("/RefreshHelper")]
public class RefreshHelper : ComponentBase {
    [Inject] protected IJSRuntime JSRuntime { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void OnInitialized() {
        // The returned task is not awaited, so initialization completes and the spinner renders
        // while the 100 ms delay and the history.back call run afterwards.
        InvokeAsync(async () => {
            await Task.Delay(100);
            await JSRuntime.InvokeVoidAsync("history.back");
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "d-flex justify-center");
        // A transparent background and no shadow leave only the spinner visible.
        builder.AddComponentParameter(2, "Style", "background-color:transparent; box-shadow:none;");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => {
            content.OpenElement(4, "div");
            content.AddAttribute(5, "style", "text-align: center;");
            content.OpenComponent<MudProgressCircular>(6);
            content.AddComponentParameter(7, "Indeterminate", true);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
