/*
 * Shows one feature flag and lets its current value be viewed or edited in a JSON editor dialog;
 * the parent supplies the flag and the editing mode as parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

using MudBlazor;

using Welbelio.Glow.Base.GUI.Components;

using static Welbelio.Glow.Base.Blaze.ViewModels.Components.AppFeatures.AppFeatureFlagsViewerViewModel;
using Welbelio.Glow.SDK;
using Microsoft.AspNetCore.Components.Web;

namespace Welbelio.Glow.Blaze.Components.AppFeatures
{
    public partial class AppFeatureFlagPresenter
    {
        [Inject]
        private ILogger<AppFeatureFlagPresenter> logger { get; set; } = null!;
        [Inject]
        private IDialogService DialogService { get; set; } = null!;

        [Parameter]
        public bool IsEditing { get; set; }

        [Parameter]
        public AppFeatureFlagMV AppFeatureFlag { get; set; } = null!;

        async Task btn_JsonObjectEditor_Click()
        {
            // The dialog opens read-only unless IsEditing is set.
            string? newVal = await JsonEditorDialog.ShowEditor(DialogService, "Json Editor", AppFeatureFlag.CurrentValue?.TrimOrNull(), !IsEditing, false);
            // A null result, or any result while not editing, leaves the value unchanged.
            if (newVal != null && IsEditing)
            {
                // When TrimOrNull yields null for the returned text, the flag falls back to the
                // model's default value.
                AppFeatureFlag.CurrentValue = newVal?.TrimOrNull() ?? AppFeatureFlag.Model.DefaultValue;
            }
        }
    }
}
