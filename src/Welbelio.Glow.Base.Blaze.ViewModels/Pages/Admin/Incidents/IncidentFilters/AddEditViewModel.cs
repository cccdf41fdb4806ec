/*
 * Backs an admin page that creates or edits one system incident filter. When built with an id,
 * LoadAsync fetches that filter over the channel and copies its name, description, enabled flag
 * and match criteria into the bindable properties. Without an id, nothing is fetched and the
 * properties keep their defaults. btn_Save_Click sends every property back in one add/edit
 * request, with a null Id when creating. For an existing filter, LoadAsync should finish before
 * saving, or the request carries the unloaded defaults.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Incidents.IncidentFilters;

/// <summary>
/// Admin Add/Edit Incident Filter view.
/// [Optional] ?id=x
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddEditViewModel : ViewModelBase
{
    /// <summary>
    /// Set only in the constructor. Null means a new filter, and the same value is sent as the
    /// request Id on save.
    /// </summary>
    public readonly long? EditingId;
    public bool IsEditing => EditingId is not null;

    public string? Name { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// Starts as true, so a new filter is enabled unless the user clears it. LoadAsync overwrites
    /// it when editing.
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// The Filter_ properties are copied one-to-one from the load response and into the save
    /// request, and nulls pass through unchanged.
    /// </summary>
    public long? Filter_HashCode { get; set; }
    public Welbelio.Glow.SDK.IncidentTypes? Filter_IncidentType { get; set; }
    public string? Filter_Title { get; set; }
    public string? Filter_Category { get; set; }
    public string? Filter_Description { get; set; }
    public string? Filter_Data { get; set; }
    public string? Filter_DataType { get; set; }
    public Welbelio.Glow.SDK.EntityTypes? Filter_ReportedByEntityType { get; set; }
    public string? Filter_ReportedByEntityId { get; set; }
    public string? Filter_TargetService { get; set; }
    public string? Filter_TargetModule { get; set; }
    public string? Filter_TargetEndpoint { get; set; }


    public AddEditViewModel(
        IBusyPage BusyPage,
        IChannel Channel,
        long? EditingId
        ) : base(BusyPage, Channel)
    {
        this.EditingId = EditingId;
    }

    public async Task LoadAsync()
    {
        // When creating, no request is made.
        if (IsEditing)
        {
            var request = new Request()
            {
                IsSystemIncidentFilters = true,
                Id = EditingId!.Value
            };

            var response = await Channel.SendSystemRequestAsync<Response>(request);

            // A null response and a failed response both throw. LoadAsync has no catch, so the
            // caller receives the exception, with any server message appended on a new line.
            if (response is null || response.IsSuccess is false)
                throw new Exception("Could not get Filters" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

            Name = response.Name;
            Description = response.Description;
            IsEnabled = response.IsEnabled;

            Filter_HashCode = response.Filter_HashCode;
            Filter_IncidentType = response.Filter_IncidentType;
            Filter_Title = response.Filter_Title;
            Filter_Category = response.Filter_Category;
            Filter_Description = response.Filter_Description;
            Filter_Data = response.Filter_Data;
            Filter_DataType = response.Filter_DataType;
            Filter_ReportedByEntityType = response.Filter_ReportedByEntityType;
            Filter_ReportedByEntityId = response.Filter_ReportedByEntityId;
            Filter_TargetService = response.Filter_TargetService;
            Filter_TargetModule = response.Filter_TargetModule;
            Filter_TargetEndpoint = response.Filter_TargetEndpoint;
        }
    }

    public async Task<bool> btn_Save_Click()
    {
        // Called before the try block, so the finally's EndOperation pairs with it on success,
        // failure and exception alike.
        await StartOperation("SAVING FILTER");

        try
        {
            var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Request()
            {
                IsSystemIncidentFilters = true,
                Id = EditingId,
                Name = Name,
                Description = Description,
                IsEnabled = IsEnabled,
                Filter_HashCode = Filter_HashCode,
                Filter_IncidentType = Filter_IncidentType,
                Filter_Title = Filter_Title,
                Filter_Category = Filter_Category,
                Filter_Description = Filter_Description,
                Filter_Data = Filter_Data,
                Filter_DataType = Filter_DataType,
                Filter_ReportedByEntityType = Filter_ReportedByEntityType,
                Filter_ReportedByEntityId = Filter_ReportedByEntityId,
                Filter_TargetService = Filter_TargetService,
                Filter_TargetModule = Filter_TargetModule,
                Filter_TargetEndpoint = Filter_TargetEndpoint,
            };

            var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Response>(request);

            // Turning a failed response into an exception sends it through the same catch path as
            // transport errors.
            if (response is null || response.IsSuccess is false)
                throw new Exception("Could not save filter" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

            await ShowOperationSuccess("Filter has been saved successfully!");
            // Returned only after the success message has been shown.
            return true;
        }
        catch (Exception ex)
        {
            // Every exception ends here and yields false instead of propagating, unlike in
            // LoadAsync.
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            await EndOperation();
        }
    }
}
