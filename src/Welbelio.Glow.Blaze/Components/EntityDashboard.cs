// The entities of the platform (or of one quantum space) as a list of cards, with a search box
// and a periodic refresh; clicking a card raises OnClick with the entity's id and type.
// Written from its callers (BusyPage, Channel, QuantumSpaceId, OnClick) over
// EntityDashboardViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Components;

public class EntityDashboard : ComponentBase, IDisposable
{
    /// <summary>What a click on an entity card tells the page.</summary>
    public sealed class EntityClickArgs
    {
        public string EntityId { get; init; }
        public string EntityType { get; init; }
    }

    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long? QuantumSpaceId { get; set; }
    [Parameter] public EventCallback<EntityClickArgs> OnClick { get; set; }

    EntityDashboardViewModel ViewModel;
    Timer refreshTimer;

    protected override void OnInitialized()
    {
        ViewModel = new EntityDashboardViewModel(BusyPage, Channel);
    }

    protected override async Task OnParametersSetAsync()
    {
        ViewModel.QuantumSpaceId = QuantumSpaceId;
        await ViewModel.Reload(true);
        // Live data is polled every few seconds; Reload skips while a historical range is shown.
        refreshTimer ??= new Timer(_ => InvokeAsync(async () =>
        {
            await ViewModel.Reload(false);
            StateHasChanged();
        }), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
    }

    void Search_Changed(string text)
    {
        ViewModel.ReApplyFilter(text);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", "Search");
        builder.AddComponentParameter(2, "Value", ViewModel.SearchFilterText);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, Search_Changed));
        builder.AddComponentParameter(4, "Immediate", true);
        builder.AddComponentParameter(5, "Adornment", Adornment.Start);
        builder.AddComponentParameter(6, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.CloseComponent();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "style", "display:flex; flex-wrap:wrap; gap:8px; margin-top:8px;");
        foreach (var entity in ViewModel.Entities_Filtered)
        {
            builder.OpenElement(9, "div");
            builder.SetKey(entity.ID);
            builder.AddAttribute(10, "class", "entity_card");
            builder.AddAttribute(11, "style", "cursor:pointer; padding:8px 12px; border:1px solid #666; border-radius:6px; min-width:220px;" + (entity.IsGrayedOut ? " opacity:0.5;" : ""));
            builder.AddAttribute(12, "title", entity.HealthTooltip);
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create(this, () => OnClick.InvokeAsync(new EntityClickArgs { EntityId = entity.ID, EntityType = entity.EntityType })));
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "font-weight:bold;");
            builder.AddContent(16, (entity.IsOnline ? "● " : "○ ") + (entity.NameClamped ?? entity.Name ?? entity.ID));
            builder.CloseElement();
            builder.OpenElement(17, "div");
            builder.AddContent(18, entity.IDLabel);
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddContent(20, entity.ExtraLabel);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    public void Dispose()
    {
        refreshTimer?.Dispose();
    }
}
