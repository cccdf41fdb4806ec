/*
 * Renders one scope log entry as an expanded MudBlazor expansion panel. The panel title shows the
 * model's ScopeValueBracked text, and the panel body passes the model's Entries to the LogEntries
 * component.
 */
using Microsoft.AspNetCore.Components;

namespace Welbelio.Glow.Blaze.Components.RayInspector;

public class ScopeLogEntry : ComponentBase
{
    /// <summary>
    /// Model must be set before rendering, because both render fragments read its members without
    /// checking Model for null.
    /// </summary>
    [Parameter] public Base.Blaze.ViewModels.Components.RayLogsInspectorViewModel.ScopeLogEntryMV Model { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "style", "margin: 4px 0px; border-color: #666; border-width:1px;");
        __builder.OpenComponent<global::MudBlazor.MudExpansionPanel>(2);
        // Expanded is passed as true on every render, so the parent does not leave it to change
        // between renders.
        __builder.AddComponentParameter(3, "Expanded", true);
        __builder.AddComponentParameter(4, "TitleContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenElement(5, "div");
            __builder2.AddAttribute(6, "style", "display:flex;");
            __builder2.OpenElement(7, "span");
            __builder2.AddAttribute(8, "style", "font-size:11px; margin: auto 0px; margin-left:10px;");
            __builder2.AddContent(9, Model.ScopeValueBracked);
            __builder2.CloseElement();
            __builder2.CloseElement();
        }
        ));
        __builder.AddComponentParameter(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            // When Entries is null, the panel body renders nothing and no LogEntries component is
            // created.
            if (Model.Entries != null)
            {
                __builder2.OpenComponent<LogEntries>(11);
                __builder2.AddComponentParameter(12, "Entries", Model.Entries);
                __builder2.CloseComponent();
            }
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
