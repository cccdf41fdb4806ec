/*
 * Holds a searchable list of incident filters fetched over the channel and lets the user delete
 * one after confirming. LoadAsync sends a list request for non-system filters, clears the list and
 * wraps each returned filter in a FilterMV. The list's predicate reads FilterText, which
 * ReApplyFilter(string) sets before re-running the filter. A delete runs inside
 * StartOperation/EndOperation, sends the filter's Id, then reloads the list.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Incidents.IncidentFilters;
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    const string msgBoxTitle = "Incident Filters";
    /// <summary>
    /// Recomputed from Filters on every read.
    /// </summary>
    public List<FilterMV> Filters_Filtered => Filters.GetFiltered();
    public string FilterText { get; private set; }
    public VFFilteredList<FilterMV> Filters { get; } = new VFFilteredList<FilterMV>();
    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
        // Set in the constructor so that every ReApplyFilter call uses FilterPredicate.
        Filters.Filter = FilterPredicate;
    }
    public void ReApplyFilter()
    {
        Filters.ReApplyFilter();
    }
    public void ReApplyFilter(string text)
    {
        // The predicate reads FilterText when it runs, so the text must be stored before the
        // filter is re-applied.
        FilterText = text;
        ReApplyFilter();
    }
    public async Task LoadAsync()
    {
        var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request()
        {
            IsSystemIncidentFilters = false
        };
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response>(request);
        // The throw comes before Clear, so a failed load keeps the current list.
        if (response == null || !response.IsSuccess)
            throw new Exception($"Could not get Jobs{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");


        // If the response carries no filters, the list ends up empty.
        Filters.Clear();
        if (response.Filters != null)
        {
            foreach (var item in response.Filters)
                Filters.Add(new FilterMV()
                { 
                    Model = item
                });

        }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FilterMV
    {
        public API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response.Filter Model { get; set; }
        /// <summary>
        /// Id throws when Model is null, while the other properties fall back to null or false.
        /// </summary>
        public long Id => (Model ?? throw new NullReferenceException()).Id;
        public string Name => Model?.Name;
        public string Description => Model?.Description;
        public bool IsEnabled => Model?.IsEnabled ?? false;
        public string UIText => Model!.Description ?? "";
    }
    public async Task btn_Delete_Filter_Click(FilterMV ctx)
    {
        await StartOperation(msgBoxTitle);
        try
        {
            if (ctx is null)
            {
                await ShowOperationError("No Filter selected!");
                return;
            }
            var text = $"Are you sure you want to delete Filter '{ctx.Model.Name}'?";
            if (!await ShowOperationOkCancel(text, OperationIcons.Question, OKButton: "Delete!"))
                return;
            BusyOperationIcon = OperationIcons.Delete;
            var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request()
            {
                IsSystemIncidentFilters = false,
                Id = ctx.Id,
            };
            var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response>(request);
            if (response == null || !response.IsSuccess)
            {
                await ShowOperationError($"Could not delete Filter{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");
                return;
            }
            // If this reload throws, the catch below handles it and no success message is shown.
            await LoadAsync();
            await ShowOperationSuccess($"Filter deleted successfully!");
        }
        catch (Exception ex) { DebugEx.Assert(ex); }
        finally
        {
            // Runs on every path, including the early returns and a caught exception.
            await EndOperation();
        }
    }
    bool FilterPredicate(FilterMV _user)
    {
        var sTxt = FilterText;
        // A null item or blank text lets every item through. With text "disk", an item is kept
        // only if its Name or Description contains "disk".
        if (_user == null || sTxt.IsNullOrWhiteSpace())
            return true;
        var model = _user.Model;
        if ((model?.Name?.ContainsInvariant(sTxt) ?? false))
            return true;
        if ((model?.Description?.ContainsInvariant(sTxt) ?? false))
            return true;
        return false;
    }
}
