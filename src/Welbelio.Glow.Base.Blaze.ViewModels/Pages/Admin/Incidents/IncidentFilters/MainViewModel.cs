/*
 * View model for an admin page that lists system incident filters, narrows them by text and
 * deletes them. LoadAsync fetches the list over the channel and rebuilds Filters, wrapping each
 * entry in FilterMV. Filters narrows items with the private Filter predicate, which reads
 * FilterText, so ReApplyFilter(text) stores the text before re-running it. The delete handler runs
 * between StartOperation and EndOperation, asks for confirmation, sends the delete request and
 * then reloads the list.
 */
using System.ComponentModel;
using DeleteMsg = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete;
using ListMsg = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Incidents.IncidentFilters;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel: ViewModelBase
{
    private const string msgBoxTitle = "Incident Filters";
    public List<FilterMV> Filters_Filtered => Filters.GetFiltered();
    public string?        FilterText       { get; private set; }
    public VFFilteredList<FilterMV> Filters { get; } = new ();
    public MainViewModel(IBusyPage BusyPage, IChannel Channel): base(BusyPage, Channel)
    {
        // The lambda calls the instance method, so each run reads the current FilterText rather
        // than a copy taken here.
        Filters.Filter = _user => Filter(_user);
    }

    public void ReApplyFilter()
    {
        Filters.ReApplyFilter();
    }
    public void ReApplyFilter(string text)
    {
        FilterText = text;
        ReApplyFilter();
    }

    #region Loading

    public async Task LoadAsync()
    {
        ListMsg.Request Request = new() {IsSystemIncidentFilters = true};
        ListMsg.Response? Response = await Channel.SendSystemRequestAsync<ListMsg.Response>(Request);
        // Failure throws before Clear, so the items already in Filters are kept.
        if (Response is null || !Response.IsSuccess)
            throw new Exception("Could not get Jobs" + Environment.NewLine + Response?.Message?.WrapWithParenthesis());

        // Clearing first makes a reload replace the list instead of appending to it.
        Filters.Clear();
        if (Response.Filters != null)
            foreach (ListMsg.Response.Filter _user in Response.Filters)
                Filters.Add(new FilterMV { Model    = _user });
    }

    #endregion Loading

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FilterMV
    {
        public ListMsg.Response.Filter Model      { get; set; }
        /// <summary>
        /// Unlike the other members, which fall back to null or false, Id throws when Model is
        /// null.
        /// </summary>
        public long            Id         => (Model ?? throw new NullReferenceException()).Id;
        public string?         Name       => Model?.Name;
        public string?         Description => Model?.Description;
        public bool            IsEnabled  => Model?.IsEnabled ?? false;
        public string?         UIText => Model.Description ?? "";
    }

    private bool Filter(FilterMV? _user)
    {
        string? FilterText = this.FilterText;

        // A null item or blank text matches everything; for example, "  " shows all filters.
        if (_user == null || string.IsNullOrWhiteSpace(FilterText))
            return true;
        // An item matches on either its name or its description, and the == true comparison turns
        // a null result into no match.
        return _user.Model?.Name?.ContainsInvariant(FilterText) == true
               || _user.Model?.Description?.ContainsInvariant(FilterText) == true;
    }

    #region Events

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

            if (!await ShowOperationOkCancel("Are you sure you want to delete Filter '" + ctx.Model.Name + "'?",
                    Welbelio.OperationIcons.Delete, "Cancel", "Delete!"))
                return;

            BusyOperationIcon = Welbelio.OperationIcons.Loading;
            DeleteMsg.Request           request = new() {IsSystemIncidentFilters = true, Id = ctx.Id};
            DeleteMsg.Response? response;
            response = await Channel.SendSystemRequestAsync<DeleteMsg.Response>(request);
            if (response is null || !response.IsSuccess)
            {
                await ShowOperationError("Could not delete Filter" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                return;
            }

            // If this reload throws, the catch below handles it and no success message is shown.
            await LoadAsync();
            await ShowOperationSuccess("Filter deleted successfully!");
        }
        catch (Exception _exp)
        {
            // Exceptions are asserted on and then swallowed, and the finally block still ends the
            // operation.
            DebugEx.Assert(_exp, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    #endregion Events
}
