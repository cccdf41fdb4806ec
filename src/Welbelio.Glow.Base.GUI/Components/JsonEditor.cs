using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// A plain text editor for JSON content. Unless AllowRawValues is set, content that is not valid
/// JSON is flagged under the editor. Format re-indents valid JSON.
/// </summary>
public class JsonEditor : ComponentBase
{
    [Parameter] public string Content { get; set; }
    [Parameter] public EventCallback<string> ContentChanged { get; set; }
    [Parameter] public bool AllowRawValues { get; set; }
    [Parameter] public bool IsReadOnly { get; set; }
    [Parameter] public bool Resizable { get; set; }
    [Parameter] public string MinHeight { get; set; }

    /// <summary>
    /// Null when the content is empty or valid JSON, else the parser's message.
    /// </summary>
    public string ValidationError => GetValidationError(Content);

    internal static string GetValidationError(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
            return null;
        try
        {
            using var _ = JsonDocument.Parse(content);
            return null;
        }
        catch (JsonException ex)
        {
            return ex.Message;
        }
    }

    internal static string Format(string content)
    {
        try
        {
            using var doc = JsonDocument.Parse(content);
            return JsonSerializer.Serialize(doc.RootElement, new JsonSerializerOptions() { WriteIndented = true });
        }
        catch (JsonException)
        {
            return content;
        }
    }

    private Task setContent(string value)
    {
        Content = value;
        return ContentChanged.InvokeAsync(value);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "json_editor");
        builder.AddAttribute(2, "style", "display:flex; flex-direction:column; width:100%;");

        builder.OpenElement(3, "textarea");
        builder.AddAttribute(4, "spellcheck", "false");
        builder.AddAttribute(5, "readonly", IsReadOnly);
        builder.AddAttribute(6, "style", "width:100%; font-family:monospace; font-size:13px; background:transparent; color:inherit; border:1px solid rgba(128,128,128,0.5); padding:6px;"
            + " resize:" + (Resizable ? "vertical" : "none") + ";"
            + (MinHeight != null ? " min-height:" + MinHeight + ";" : null));
        builder.AddAttribute(7, "value", Content);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => setContent(e.Value as string)));
        builder.CloseElement();

        if (!IsReadOnly)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "display:flex; align-items:center; margin-top:4px;");
            builder.OpenComponent<MudBlazor.MudButton>(11);
            builder.AddComponentParameter(12, "Size", MudBlazor.Size.Small);
            builder.AddComponentParameter(13, "Variant", MudBlazor.Variant.Outlined);
            builder.AddComponentParameter(14, "Disabled", string.IsNullOrWhiteSpace(Content) || ValidationError != null);
            builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => setContent(Format(Content))));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(b => b.AddContent(17, "Format")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        if (!AllowRawValues)
        {
            var error = ValidationError;
            if (error != null)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "style", "color:#F66; font-size:12px; margin-top:4px;");
                builder.AddContent(20, "Invalid JSON: " + error);
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }
}
