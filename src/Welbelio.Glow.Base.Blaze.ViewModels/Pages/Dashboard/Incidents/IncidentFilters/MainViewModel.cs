/*
 * Backs a page that lists incident filters fetched over a channel, lets the user narrow them by
 * text, and lets the user delete one. LoadAsync replaces the contents of Filters with wrapped
 * response items. The delete handler asks for confirmation, sends a delete request and then
 * reloads the list. The constructor wires MatchesFilterText into the list, and ReApplyFilter(text)
 * stores FilterText before asking the list to run the predicate again.
 */
namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents.IncidentFilters;

using System.ComponentModel;

using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
#region Constants

    private const string msgBoxTitle = "Incident Filters";

#endregion
#region Properties

    /// <summary>
    /// Evaluated on every read rather than stored, so it follows the latest FilterText after
    /// ReApplyFilter.
    /// </summary>
    public List<FilterMV> Filters_Filtered => Filters.GetFiltered();
    public string? FilterText { get; private set; }
    public VFFilteredList<FilterMV> Filters { get; }
        = [];

    #endregion
#region Constructors

    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
        // Setting the predicate here means every later ReApplyFilter call uses MatchesFilterText.
        Filters.Filter = MatchesFilterText;
    }

    #endregion
#region Methods

    /// <inheritdoc />
    public async Task LoadAsync()
    {
        var request = new Request();

        var response = await Channel.SendRequestAsync<Response>(request);

        // The "is not true" pattern treats a null response as a failure too, and throwing here
        // leaves the current list untouched because Clear runs afterwards.
        if (response?.IsSuccess is not true)
            throw new Exception("Could not get Jobs" + Environment.NewLine + response?.Message?.WrapWithParenthesis(true));

        // Clearing first means a successful response whose Filters is null leaves an empty list.
        Filters.Clear();
        if (response.Filters is not null)
            foreach (var Filter in response.Filters)
                Filters.Add(new FilterMV { Model = Filter });
    }

    public async Task btn_Delete_Filter_Click(FilterMV? ctx)
    {
        // This is paired with EndOperation in the finally block, so the operation is ended on
        // every exit, including both early returns.
        await StartOperation(msgBoxTitle);

        try
        {
            if (ctx is null)
            {
                await ShowOperationError("No Filter selected!");
                return;
            }

            // Nothing is sent unless the dialog returns true.
            if (await ShowOperationOkCancel($"Are you sure you want to delete Filter '{ctx.Model.Name}'?", OperationIcons.Warning, "Cancel", "Delete!"))
            {
                BusyOperationIcon = OperationIcons.Loading;

                var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request
                {
                    Id = ctx.Id
                };

                var response = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response>(request);

                if (response?.IsSuccess is not true)
                {
                    await ShowOperationError("Could not delete Filter" + Environment.NewLine + response?.Message?.WrapWithParenthesis(true));

                    return;
                }

                // The list is rebuilt from the server instead of removing ctx locally, and if the
                // reload throws, the catch below skips the success message.
                await LoadAsync();
                await ShowOperationSuccess("Filter deleted successfully!");
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    public void ReApplyFilter()
    {
        Filters.ReApplyFilter();
    }

    public void ReApplyFilter(string? text)
    {
        FilterText = text;
        ReApplyFilter();
    }

    private bool MatchesFilterText(FilterMV? _user)
    {
        var filterText = FilterText;

        // Blank or whitespace text matches every item, so FilterText "  " shows the whole list.
        if (_user is null || string.IsNullOrWhiteSpace(filterText)) return true;

        // An item matches when either Name or Description contains the text, and a null model or
        // field counts as no match.
        if ((_user.Model?.Name?.ContainsInvariant(filterText) is true)
            ||
            (_user.Model?.Description?.ContainsInvariant(filterText) is true)
            ) return true;

        return false;
    }

    #endregion
#region Classes

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FilterMV
    {
        /// <summary>
        /// The null! initializer means Model must be assigned, as LoadAsync does, because Id and
        /// UIText dereference it without a null check.
        /// </summary>
        public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response.Filter Model { get; set; } = null!;

        public long Id => Model!.Id;
        public string? Name => Model?.Name;
        public string? Description => Model?.Description;
        public bool IsEnabled => Model?.IsEnabled == true;

        public string UIText => Model.Description ?? "";
    }

#endregion
}
