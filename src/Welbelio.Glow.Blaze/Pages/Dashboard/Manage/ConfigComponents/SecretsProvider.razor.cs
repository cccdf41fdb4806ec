/*
 * A Blazor component, written directly against RenderTreeBuilder, that shows and edits the
 * secrets-provider settings of one quantum space through a SecretsProviderViewModel. OnInitialized
 * builds the view model from the parameters, and OnInitializedAsync loads it while a progress bar
 * stands in for the form. BuildRenderTree wraps an EditForm and a MudCard; the card content shows
 * provider-specific fields and then either listing-based or manual secret discovery, and the card
 * actions hold the Save button. The IsEditing flag decides whether fields are read-only and
 * whether Edit or Save is shown, and Save runs from OnValidSubmit, either leaving edit mode or
 * reloading.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ConfigComponents;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Deploy;
using System.Threading.Tasks;
using MudBlazor;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.ConfigComponents
{
    public class SecretsProvider : ComponentBase
    {
        /// <summary>
        /// SVG inner markup strings, passed as the Icon or StartIcon values of MudBlazor
        /// components.
        /// </summary>
        private const string KeyIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M21,10h-8.35C11.83,7.67,9.61,6,7,6c-3.31,0-6,2.69-6,6s2.69,6,6,6c2.61,0,4.83-1.67,5.65-4H13l2,2l2-2l2,2l4-4.04L21,10z M7,15c-1.65,0-3-1.35-3-3c0-1.65,1.35-3,3-3s3,1.35,3,3C10,13.65,8.65,15,7,15z\"/></g>";
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
        private const string SaveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>";
        /// <summary>
        /// Inline style shared by the listing and manual discovery group boxes.
        /// </summary>
        private const string GroupStyle = "border-width:1px; border-color:#888; border-radius:10px; padding:10px; margin:6px 0px;";

        [Inject] private ILogger<SecretsProvider> logger { get; set; } = default!;
        /// <summary>
        /// These parameters are read only in OnInitialized, which Blazor runs once per component
        /// instance, so later parameter changes do not rebuild the view model.
        /// </summary>
        [Parameter] public IBusyPage? BusyPage { get; set; }
        [Parameter] public IChannel? Channel { get; set; }
        [Parameter] public long QuantumSpaceId { get; set; }

        /// <summary>
        /// Null until OnInitialized runs; the render methods dereference it with !, relying on
        /// Blazor calling OnInitialized before the first render.
        /// </summary>
        private SecretsProviderViewModel? ViewModel { get; set; } = null;

        /// <summary>
        /// While true, BuildRenderTree renders a progress bar instead of the form; it is set around
        /// every LoadAsync call.
        /// </summary>
        private bool IsLoading = false;
        /// <summary>
        /// Starts false, so every field renders read-only until the Edit button is clicked; only a
        /// successful Save sets it back to false.
        /// </summary>
        private bool IsEditing = false;

        protected override void OnInitialized()
        {
            // OnInitialized runs before OnInitializedAsync, so the view model exists by the time
            // loading starts.
            ViewModel = new SecretsProviderViewModel(BusyPage, Channel, QuantumSpaceId);
        }

        protected override async Task OnInitializedAsync()
        {
            // Set before the await so that the render Blazor performs when OnInitializedAsync
            // first yields shows the progress bar.
            IsLoading = true;
            try
            {
                if (ViewModel != null)
                    await ViewModel.LoadAsync();
            }
            catch (Exception ex)
            {
                // Load errors are reported through BusyPage rather than rethrown, so the component
                // still leaves the loading state.
                await BusyPage!.ShowOperationError(ex);
            }
            finally
            {
                // Cleared on success and on failure; Blazor re-renders after OnInitializedAsync
                // completes, swapping the progress bar for the form.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Declared as async Task to fit EventCallback but completes synchronously; the
        /// EventCallback targets this component, so a re-render follows and the list reflects the
        /// view model change.
        /// </summary>
        private async Task btn_SecretNames_Add_Click()
        {
            ViewModel?.btn_SecretNames_Add_Click();
        }

        /// <summary>
        /// Called with the entry captured for one row in BuildSecretEntry, so each delete button
        /// targets its own entry.
        /// </summary>
        private async Task btn_SecretNames_Delete_Click(SecretsProviderViewModel.SecretEntry ctx)
        {
            ViewModel?.btn_SecretNames_Delete_Click(ctx);
        }

        /// <summary>
        /// Bound to EditForm's OnValidSubmit, so it runs only after DataAnnotationsValidator
        /// accepts the model; a missing view model counts as a failed save.
        /// </summary>
        private async Task Save()
        {
            var success = ViewModel != null ? await ViewModel.SaveAsync() : false;
            if (success)
            {
                // Leaving edit mode makes the fields read-only again, hides Save and shows Edit.
                IsEditing = false;
            }
            else
            {
                // On a failed save the view model is reloaded through LoadAsync behind the
                // progress bar, while IsEditing stays true so the user remains in edit mode.
                IsLoading = true;
                try
                {
                    if (ViewModel != null)
                        await ViewModel.LoadAsync();
                }
                catch (Exception ex)
                {
                    await BusyPage!.ShowOperationError(ex);
                }
                finally
                {
                    IsLoading = false;
                }
            }
        }

        /// <summary>
        /// Builds the prefix shown to the user from the view model's Prefix and AutoPrefix,
        /// Registry.qSpaceName and null, then appends the literal "{ServiceName}" placeholder; it
        /// runs on every render, so the text follows edits to Prefix and AutoPrefix.
        /// </summary>
        private string ComputePrefix()
        {
            string prefix = SecretsProviderInfo.ComputePrefix(
                    ViewModel!.Prefix,
                    ViewModel.AutoPrefix,
                    Registry.qSpaceName,
                    null);
            return SecretsProviderInfo.AppendPrefixComponent(prefix, "{ServiceName}");
        }

        /// <summary>
        /// Sequence numbers are fixed per source location so the diff can match frames; each
        /// RenderFragment lambda gets its own builder and numbering, which is why nested builders
        /// restart at 0, and the two branches use distinct numbers (1-3 and 4-7).
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // While loading, no form is rendered, so nothing can be edited or submitted against a
            // partly loaded view model.
            if (IsLoading)
            {
                builder.OpenComponent<MudProgressLinear>(1);
                builder.AddComponentParameter(2, "Class", "mt-2");
                builder.AddComponentParameter(3, "Indeterminate", true);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(4);
                builder.AddComponentParameter(5, "Model", ViewModel);
                builder.AddComponentParameter(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
                // ChildContent is a RenderFragment<EditContext>; the context is not used, the
                // fragment just adds the validator and the card.
                builder.AddComponentParameter(7, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // Validates the view model's data annotations, which gates OnValidSubmit and
                    // thus Save.
                    formBuilder.OpenComponent<DataAnnotationsValidator>(0);
                    formBuilder.CloseComponent();
                    formBuilder.OpenComponent<MudCard>(1);
                    formBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cardBuilder =>
                    {
                        cardBuilder.OpenComponent<MudCardContent>(0);
                        cardBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)BuildCardContent);
                        cardBuilder.CloseComponent();
                        cardBuilder.OpenComponent<MudCardActions>(2);
                        cardBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildCardActions);
                        cardBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the header, the provider select, the provider-specific field and the discovery
        /// section; the early return for SecretsProviders.None omits everything after the select.
        /// </summary>
        private void BuildCardContent(RenderTreeBuilder builder)
        {
            //header
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex pt-4");
            builder.OpenComponent<MudIcon>(2);
            builder.AddComponentParameter(3, "Icon", KeyIcon);
            builder.AddComponentParameter(4, "Style", "margin-top: 5px; margin-left: 20px; margin-right:10px;");
            builder.CloseComponent();
            builder.OpenComponent<MudText>(5);
            builder.AddComponentParameter(6, "Typo", Typo.h6);
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "Secrets Provider")));
            builder.CloseComponent();
            // The Edit button sets IsEditing to true; because the callback targets this component,
            // a re-render follows, fields lose ReadOnly and BuildCardActions adds Save. There is
            // no cancel path, only a successful Save clears the flag.
            if (!IsEditing)
            {
                builder.OpenComponent<MudTooltip>(8);
                builder.AddComponentParameter(9, "Text", "Edit");
                builder.AddComponentParameter(10, "Class", "pa-0 ma-0 ml-4");
                builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<MudIconButton>(0);
                    tooltipBuilder.AddComponentParameter(1, "Icon", EditIcon);
                    tooltipBuilder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsEditing = true));
                    tooltipBuilder.AddComponentParameter(3, "Class", "pa-1 ma-1 mr-3");
                    tooltipBuilder.AddComponentParameter(4, "Color", Color.Primary);
                    tooltipBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            //provider
            BuildEnumSelect(builder, 20, "Secrets Provider", ViewModel!.SecretsProvider, value => ViewModel.SecretsProvider = value);
            // With no provider, the select itself stays visible so the user can still pick one.
            if (ViewModel.SecretsProvider == SecretsProviders.None)
                return;

            // AWS shows a Region field and Azure a KeyVault field; any other provider value shows
            // neither.
            if (ViewModel.SecretsProvider == SecretsProviders.AWS)
                BuildTextField(builder, 30, "Region", ViewModel.Region, value => ViewModel.Region = value);
            if (ViewModel.SecretsProvider == SecretsProviders.Azure)
                BuildTextField(builder, 40, "KeyVault", ViewModel.KeyVault, value => ViewModel.KeyVault = value);
            builder.AddMarkupContent(50, "<br>\r\n<br>");

            //discovery
            BuildEnumSelect(builder, 51, "Secrets discovery method", ViewModel.DiscoveryMethod, value => ViewModel.DiscoveryMethod = value);
            // Any discovery value other than ListKeys or Manual renders a prompt instead of a
            // group.
            if (ViewModel.DiscoveryMethod == DiscoveryMethods.ListKeys)
                BuildListingDiscovery(builder);
            else if (ViewModel.DiscoveryMethod == DiscoveryMethods.Manual)
                BuildManualDiscovery(builder);
            else
                builder.AddMarkupContent(60, "<div>Please select secret name discovery method</div>");
        }

        /// <summary>
        /// Listing discovery group: Prefix field, AutoPrefix checkbox, the computed key prefix,
        /// usage notes and an example key; the two divs opened at the top are both closed at the
        /// end.
        /// </summary>
        private void BuildListingDiscovery(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", GroupStyle);
            builder.AddMarkupContent(2, "<div><span style=\"margin-bottom: 4px;\">Discovery secrets using listing (and filtering)</span></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "input_group");
            BuildTextField(builder, 10, "Prefix", ViewModel!.Prefix, value => ViewModel.Prefix = value);

            // Unlike the helper-built fields, this checkbox gets no ReadOnly value from IsEditing;
            // its ValueChanged writes straight to AutoPrefix, which changes the computed prefix on
            // the next render.
            builder.OpenComponent<MudCheckBox<bool>>(20);
            builder.AddComponentParameter(21, "Label", "Auto-Prefix with Quantum space name");
            builder.AddComponentParameter(22, "Value", ViewModel.AutoPrefix);
            builder.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.AutoPrefix = value));
            builder.CloseComponent();
            builder.AddMarkupContent(24, "<br>\r\n<br>");

            builder.OpenElement(30, "div");
            builder.OpenElement(31, "span");
            builder.AddContent(32, "Key Prefix : ");
            // Recomputed on each render, so it tracks Prefix and AutoPrefix as they are edited.
            builder.AddContent(33, ComputePrefix());
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "<br>");

            builder.AddMarkupContent(40, "<div style=\"opacity:0.8;\"><span>Notes:</span></div>");
            builder.AddMarkupContent(41, "<div style=\"opacity:0.8; margin-left:10px;\"><span>Use -- or __ for section key separator ':' character</span></div>");
            builder.AddMarkupContent(42, "<div style=\"opacity:0.8; margin-left:10px;\"><span>Use \"SHARED\" as service name in key prefix, to apply secret to all services</span></div>\r\n<br>");

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "style", "opacity:0.8;");
            builder.OpenElement(52, "span");
            builder.AddContent(53, "Example connection string key : ");
            builder.AddContent(54, ComputePrefix());
            // The example is the computed prefix followed by
            // "-ConnectionStrings__DefaultConnection", where, per the notes above, "__" stands for
            // the ':' separator.
            builder.AddContent(55, "-ConnectionStrings__DefaultConnection");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Manual discovery group: an Add button and one editable row per entry in
        /// ViewModel.SecretNames.
        /// </summary>
        private void BuildManualDiscovery(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", GroupStyle);
            builder.AddMarkupContent(2, "<div><span style=\"margin-bottom: 4px;\">Add secret names manually</span></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "input_group");

            builder.OpenComponent<MudButton>(10);
            builder.AddComponentParameter(11, "Variant", Variant.Filled);
            builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_SecretNames_Add_Click));
            builder.AddComponentParameter(13, "Size", Size.Small);
            builder.AddComponentParameter(14, "Style", "margin: 10px 16px;");
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(buttonBuilder =>
                buttonBuilder.AddMarkupContent(0, "<img src=\"/img/GreenPlus.png\" width=\"16\" height=\"16\"> Add")));
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.OpenComponent<MudList<SecretsProviderViewModel.SecretEntry>>(21);
            builder.AddComponentParameter(22, "Dense", true);
            builder.AddComponentParameter(23, "Style", "padding:0px;");
            builder.AddComponentParameter(24, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // SecretNames is enumerated on each render of the list, so added or deleted
                // entries appear after the callback's re-render; an empty collection renders an
                // empty list.
                foreach (var entry in ViewModel!.SecretNames)
                {
                    listBuilder.OpenComponent<MudListItem<SecretsProviderViewModel.SecretEntry>>(0);
                    listBuilder.AddComponentParameter(1, "Value", entry);
                    // The foreach variable is fresh per iteration, so each row's fragment and
                    // callbacks capture their own entry.
                    listBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(itemBuilder => BuildSecretEntry(itemBuilder, entry)));
                    listBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// One row: a delete button followed by a text field whose edits go straight into the
        /// entry's Name, updated on every keystroke because Immediate is true.
        /// </summary>
        private void BuildSecretEntry(RenderTreeBuilder builder, SecretsProviderViewModel.SecretEntry entry)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "display: flex; margin-right:20px;");

            builder.OpenComponent<MudButton>(2);
            builder.AddComponentParameter(3, "Variant", Variant.Filled);
            // The lambda returns the Task, so the EventCallback awaits the delete before
            // re-rendering.
            builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_SecretNames_Delete_Click(entry)));
            builder.AddComponentParameter(5, "Size", Size.Small);
            builder.AddComponentParameter(6, "Class", "mud-button-small-icon");
            builder.AddComponentParameter(7, "Style", "margin-right:10px;");
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(buttonBuilder =>
                buttonBuilder.AddMarkupContent(0, "<img src=\"/img/Trash.png\" width=\"16\" height=\"16\">")));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(10);
            builder.AddComponentParameter(11, "Variant", Variant.Filled);
            builder.AddComponentParameter(12, "Immediate", true);
            builder.AddComponentParameter(13, "Class", "input_dense");
            builder.AddComponentParameter(14, "Value", entry.Name);
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => entry.Name = value));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders nothing outside edit mode; the Submit button type submits the enclosing
        /// EditForm, which validates and then calls Save.
        /// </summary>
        private void BuildCardActions(RenderTreeBuilder builder)
        {
            if (!IsEditing)
                return;

            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(2, "Variant", Variant.Filled);
            builder.AddComponentParameter(3, "Color", Color.Primary);
            builder.AddComponentParameter(4, "Class", "ml-2");
            builder.AddComponentParameter(5, "StartIcon", SaveIcon);
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, "Save")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses seven consecutive sequence numbers from sequence to sequence+6, so callers space
        /// calls by ten; ReadOnly mirrors !IsEditing and TextChanged passes each typed value to
        /// setValue, which writes it into the view model.
        /// </summary>
        private void BuildTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue)
        {
            builder.OpenComponent<MudTextField<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Variant", Variant.Filled);
            builder.AddComponentParameter(sequence + 3, "ReadOnly", !IsEditing);
            builder.AddComponentParameter(sequence + 4, "Immediate", true);
            builder.AddComponentParameter(sequence + 5, "Text", value);
            builder.AddComponentParameter(sequence + 6, "TextChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses eight sequence numbers from sequence to sequence+7; the items come from
        /// Enum.GetValues in declaration order, each labelled by AddContent with the enum value's
        /// name, and the selected value goes back through setValue.
        /// </summary>
        private void BuildEnumSelect<TEnum>(RenderTreeBuilder builder, int sequence, string label, TEnum value, Action<TEnum> setValue)
            where TEnum : struct, Enum
        {
            builder.OpenComponent<MudSelect<TEnum>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Variant", Variant.Filled);
            builder.AddComponentParameter(sequence + 3, "ReadOnly", !IsEditing);
            builder.AddComponentParameter(sequence + 4, "Immediate", true);
            builder.AddComponentParameter(sequence + 5, "Value", value);
            builder.AddComponentParameter(sequence + 6, "ValueChanged", EventCallback.Factory.Create<TEnum>(this, setValue));
            builder.AddComponentParameter(sequence + 7, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                foreach (TEnum item in Enum.GetValues(typeof(TEnum)))
                {
                    itemsBuilder.OpenComponent<MudSelectItem<TEnum>>(0);
                    itemsBuilder.AddComponentParameter(1, "Value", item);
                    itemsBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, item)));
                    itemsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
