/*
 * Backs a page that creates or edits an alert, with the constructor's EditingId choosing the mode.
 * LoadAsync fills the bindable fields from the server when editing, and btn_Save_Click packs them
 * into one AddEdit request. Actions travel as a JSON ActionSchema but are edited here as a list of
 * ActionVM rows. For an existing alert, LoadAsync should run before saving, or the request carries
 * the defaults below under the existing Id.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts;
using System.ComponentModel;
using System.Linq;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Alerts;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddEditViewModel
    : ViewModelBase
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ActionVM
    {
        public string? Value { get; set; }
    }

    /// <summary>
    /// A null EditingId means a new alert; any value, including 0, means editing that Id.
    /// </summary>
    public bool IsEditing { get => EditingId!=null; }

    public string? Name { get; set; } = null;
    public string? Description { get; set; } = null;
    public bool IsEnabled { get; set; } = true;
    public AlertTriggerCategories AlertTriggerCategory { get; set; }
    public string? ActivationRule { get; set; } = null;
    public string? DeactivationRule { get; set; } = null;
    /// <summary>
    /// These defaults stay in place for a new alert because LoadAsync returns early when not
    /// editing.
    /// </summary>
    public int WarmupTime { get; set; } = 5;
    public int CoolDownTime { get; set; } = 60;
    public List<ActionVM> Actions { get; set; } = [];

    public readonly long? EditingId;
    public AddEditViewModel(IBusyPage BusyPage, IChannel Channel, long? EditingId)
        : base(BusyPage, Channel)
    {
        this.EditingId=EditingId;
    }

    public async Task LoadAsync()
    {
        // Nothing to fetch for a new alert.
        if(IsEditing==false)
            return;

        API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Request Request = new()
        {
            Id = EditingId!.Value
        };

        API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response? Response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response>(Request);
        // Load failures throw to the caller instead of going through ShowOperationError, since no
        // operation has been started here.
        if((Response==null)||(Response.IsSuccess==false))
            throw new Exception("Could not get Alerts"+Environment.NewLine+Response?.Message?.WrapWithParenthesis());

        Name = Response.Name;
        Description = Response.Description;
        IsEnabled = Response.IsEnabled;
        AlertTriggerCategory = Response.AlertTriggerCategory;
        ActivationRule = Response.ActivationRule;
        DeactivationRule = Response.DeactivationRule;
        WarmupTime = Response.WarmupTime;
        CoolDownTime = Response.Cooldowntime;

        // A missing ActionJson, or JSON that yields no schema, leaves Actions as an empty list
        // rather than null.
        API.Internal.ActionSchema? action = Response.ActionJson?.FromJSON<API.Internal.ActionSchema>();
        Actions = action?.Actions.Select(a => new ActionVM() { Value = a })?.ToList() ?? [];
    }

    public async Task<bool> btn_Save_Click()
    {
        await StartOperation("SAVING ALERT");

        try
        {
            // Id is null for a new alert. Blank action rows are dropped, so rows "a", "" and null
            // save as ["a"].
            AddEdit.Request Request = new()
            {
                Id = EditingId,
                Name = Name,
                Description = Description,
                IsEnabled = IsEnabled,
                AlertTriggerCategory = AlertTriggerCategory,
                ActivationRule = ActivationRule,
                DeactivationRule = DeactivationRule,
                WarmupTime = WarmupTime,
                Cooldowntime = CoolDownTime,
                ActionJson = (new API.Internal.ActionSchema()
                {
                    Actions = [.. Actions.Select(a => a.Value).WhereNotNullOrWhitespace()],
                }).ToJSON(),
            };
            AddEdit.Response? Response = await Channel.SendRequestAsync<AddEdit.Response>(Request);
            if((Response==null)||(Response.IsSuccess==false))
                throw new Exception("Could not save alert"+Environment.NewLine+Response?.Message?.WrapWithParenthesis());

            await ShowOperationSuccess("Alert has been saved successfully!");
            return true;
        }
        catch(Exception ex)
        {
            // Errors are reported to the user, not rethrown; the false result tells the caller the
            // save did not happen.
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            // Runs on success and failure alike, so every StartOperation is paired with
            // EndOperation.
            await EndOperation();
        }
    }
}
