/*
 * Holds tooltip text set as a parameter, keeping the raw string plus an HTML-encoded copy passed
 * through BlazorHelpers.LineBreak as markup for display; the click handler sends the raw text to a
 * JavaScript CopyToClipboard function, then shows an info alert.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Welbelio.Glow.Base.GUI;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Components.RayInspector;

public partial class TraceActivityTooltip
{
    [Inject] private IJSRuntime JSRuntime { get; set; }
    [Inject] private IAlertService AlertService { get; set; }

    private MarkupString textRaw;
    private string text;
    [Parameter]
    public string Text
    {
        get => text;
        set
        {
            // Returning early on an equal value avoids encoding the same text again when it is
            // passed in a second time.
            if (text == value) return;
            text = value;
            textRaw = BlazorHelpers.LineBreak(WebUtility.HtmlEncode(value));
        }
    }

    private async Task btn_Bar_Clicked()
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("CopyToClipboard", text);
            AlertService.Info("Trace data copied to clipboard");
        }
        catch { }
    }
}
