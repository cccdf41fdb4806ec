using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// A dialog around JsonEditor. ShowEditor returns the edited text when Save is pressed, else null.
/// A read-only dialog has no Save and always returns null; allowEditing still lets the text be
/// changed there (to format or explore it). Without allowRawValues Save needs valid JSON.
/// </summary>
public class JsonEditorDialog : ComponentBase
{
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; }

    [Parameter] public string Content { get; set; }
    [Parameter] public bool ReadOnly { get; set; }
    [Parameter] public bool AllowRawValues { get; set; }
    [Parameter] public bool AllowEditing { get; set; }

    public static async Task<string> ShowEditor(IDialogService dialogService, string title, string content, bool readOnly = false, bool allowRawValues = true, bool allowEditing = false)
    {
        var parameters = new DialogParameters<JsonEditorDialog>
        {
            { x => x.Content, content },
            { x => x.ReadOnly, readOnly },
            { x => x.AllowRawValues, allowRawValues },
            { x => x.AllowEditing, allowEditing },
        };
        var options = new DialogOptions() { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true, CloseOnEscapeKey = true };
        var dialog = await dialogService.ShowAsync<JsonEditorDialog>(title, parameters, options);
        var result = await dialog.Result;
        if (result == null || result.Canceled)
            return null;
        return result.Data as string;
    }

    private bool canSave => !ReadOnly && (AllowRawValues || JsonEditor.GetValidationError(Content) == null);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<JsonEditor>(2);
            content.AddComponentParameter(3, "Content", Content);
            content.AddComponentParameter(4, "ContentChanged", EventCallback.Factory.Create<string>(this, v => Content = v));
            content.AddComponentParameter(5, "AllowRawValues", AllowRawValues);
            content.AddComponentParameter(6, "IsReadOnly", ReadOnly && !AllowEditing);
            content.AddComponentParameter(7, "Resizable", true);
            content.AddComponentParameter(8, "MinHeight", "400px");
            content.CloseComponent();
        }));
        builder.AddAttribute(9, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(10);
            actions.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Cancel()));
            actions.AddAttribute(12, "ChildContent", (RenderFragment)(b => b.AddContent(13, ReadOnly ? "Close" : "Cancel")));
            actions.CloseComponent();
            if (!ReadOnly)
            {
                actions.OpenComponent<MudButton>(14);
                actions.AddComponentParameter(15, "Color", Color.Primary);
                actions.AddComponentParameter(16, "Disabled", !canSave);
                actions.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Close(DialogResult.Ok(Content))));
                actions.AddAttribute(18, "ChildContent", (RenderFragment)(b => b.AddContent(19, "Save")));
                actions.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
