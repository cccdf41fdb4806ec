/*
 * Loads and saves one incident filter through the channel, for both creating and editing. A
 * non-null EditingId puts it in edit mode: LoadAsync fetches the stored filter with a View request
 * and copies every field into the bindable properties. btn_Save_Click sends all properties back in
 * an AddEdit request, wrapped in the busy-page operation helpers. In edit mode LoadAsync must run
 * before saving, or the save sends the unloaded defaults (null fields, enabled) in place of the
 * stored values.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit;
using View = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Incidents.IncidentFilters;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddEditViewModel(
    IBusyPage BusyPage,
    IChannel Channel,
    long? EditingId) : ViewModelBase(BusyPage, Channel)
{
    /// <summary>
    /// A null value means add mode. IsEditing is derived from it, and it is passed unchanged as the
    /// request Id on save.
    /// </summary>
    public readonly long? EditingId = EditingId;

    public bool IsEditing => EditingId.HasValue;

    public string? Name { get; set; }
    public string? Description { get; set; }

    public long? Filter_HashCode { get; set; }
    public IncidentTypes? Filter_IncidentType { get; set; }
    public string? Filter_Title { get; set; }
    public string? Filter_Category { get; set; }
    public string? Filter_Description { get; set; }
    public string? Filter_Data { get; set; }
    public string? Filter_DataType { get; set; }
    public EntityTypes? Filter_ReportedByEntityType { get; set; }
    public string? Filter_ReportedByEntityId { get; set; }
    public string? Filter_TargetService { get; set; }
    public string? Filter_TargetModule { get; set; }
    public string? Filter_TargetEndpoint { get; set; }

    /// <summary>
    /// New filters start enabled. In edit mode LoadAsync overwrites this with the stored value.
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    public async Task LoadAsync()
    {
        // In add mode nothing is fetched, and every property keeps its default.
        if (IsEditing)
        {
            var request = new View.Request()
            {
                IsSystemIncidentFilters = false,
                Id = EditingId!.Value,
            };
            View.Response? response = await Channel.SendSystemRequestAsync<View.Response>(request);
            // A missing or unsuccessful response throws. Unlike save, LoadAsync does not catch, so
            // the exception reaches the caller. The server message, when present, is appended on a
            // new line through WrapWithParenthesis.
            if (response is null || !response.IsSuccess)
            {
                throw new Exception("Could not get Filters" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
            }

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
        // The operation starts before the try, so the finally block ends it after both success and
        // error.
        await StartOperation("SAVING FILTER");
        try
        {
            var request = new AddEdit.Request()
            {
                IsSystemIncidentFilters = false,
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
            AddEdit.Response? response = await Channel.SendSystemRequestAsync<AddEdit.Response>(request);
            if (response is null || !response.IsSuccess)
            {
                // This exception is caught below, where its message is shown as an operation error
                // and false is returned.
                throw new Exception("Could not save filter" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
            }

            await ShowOperationSuccess("Filter has been saved successfully!");
            // The boolean lets the caller tell a saved filter (true) from a shown error (false).
            return true;
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            await EndOperation();
        }
    }
}
