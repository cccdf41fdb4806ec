/*
 * Backs the alerts management page: it keeps a filtered list of alerts loaded from the server and
 * deletes one after the user confirms. FilterAlert reads AlertText, so the text must be set before
 * the filter runs again. Deleting brackets its steps between StartOperation and EndOperation, then
 * reloads the list when the server reports success.
 */
using System.ComponentModel;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List;
using Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Alerts;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    private const string msgBoxTitle = "Alerts";

    #region Alerts properties

    /// <summary>
    /// Computed again on every read from the list's current filter result.
    /// </summary>
    public List<AlertMV> Alerts_Alerted => Alerts.GetFiltered();

    /// <summary>Filtering AlertText</summary>
    public string? AlertText { get; private set; }

    /// <summary> The Alerts </summary>
    public VFFilteredList<AlertMV> Alerts { get; } = new VFFilteredList<AlertMV>();

    #endregion

    /// <summary>
    /// Set here so every later ReApplyFilter call uses FilterAlert.
    /// </summary>
    public MainViewModel(IBusyPage BusyPage, IChannel Channel) :
        base(BusyPage, Channel) =>
        Alerts.Filter = FilterAlert;

    public void ReApplyAlert() =>
        Alerts.ReApplyFilter();

    public void ReApplyAlert(string? text)
    {
        // Set before filtering, because FilterAlert reads this property.
        AlertText = text;
        ReApplyAlert();
    }

    public async Task LoadAsync()
    {
        try
        {
            var r = await Channel.SendRequestAsync<List.Response>(new List.Request());
            // Throwing sends failures to the catch before Clear runs, so the old alerts stay
            // shown.
            if (r is null || !r.IsSuccess) throw new Exception("Could not get Alerts" + Environment.NewLine + r?.Message.WrapWithParenthesis());

            // Clearing first stops a reload from adding duplicates. A null Alerts collection
            // leaves the list empty.
            Alerts.Clear();
            if (r.Alerts is not null)
                foreach (var rAlert in r.Alerts)
                    Alerts.Add(new AlertMV { Model = rAlert });
        }
        catch (Exception e) { DebugEx.Assert(e); }
    }

    public async Task btn_Delete_Alert_Click(AlertMV? ctx)
    {
        try
        {
            await StartOperation(msgBoxTitle);
            // Checked after StartOperation so the error shows inside the operation. The early
            // return still reaches EndOperation in the finally block.
            if (ctx is null) { await (ShowOperationError("No Alert selected!")); return; }

            var msg = $"Are you sure you want to delete Alert '{ctx.Model!.Name}'?";
            var res = await ShowOperationOkCancel(msg, OperationIcons.Warning, "Cancel", "Delete!", true);
            // Cancelling still reaches EndOperation through the finally block.
            if (!res) return; // cancelled!

            BusyOperationIcon = OperationIcons.Play;

            var req = new Delete.Request { Id = ctx.Id };
            var r = await Channel.SendRequestAsync<Delete.Response>(req);
            if (r is null || !r.IsSuccess)
            {
                await (ShowOperationError("Could not delete Alert" + Environment.NewLine + r?.Message.WrapWithParenthesis()));
                return;
            }

            // LoadAsync handles its own errors, so the success message shows even if the reload
            // fails.
            await LoadAsync();
            await (ShowOperationSuccess("Alert deleted successfully!"));
        }
        catch (Exception e) { DebugEx.Assert(e); }
        finally { await EndOperation(); }
    }

    /// <summary>
    /// Empty or whitespace text, or a null item, lets the item through. For example, with text
    /// "load", an alert named "CPU" described as "high cpu load" matches through its description.
    /// </summary>
    private bool FilterAlert(AlertMV? _user)
    {
        string? s = AlertText;
        if (_user == null || string.IsNullOrWhiteSpace(s)) return true;
        return _user.Model?.Name?.ContainsInvariant(s) == true || _user.Model?.Description?.ContainsInvariant(s) == true;
    }



    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AlertMV
    {
        public List.Response.Alert? Model { get; set; }

        /// <summary>
        /// Unlike the other properties, this one throws instead of returning a default when Model
        /// is null.
        /// </summary>
        public long Id => (Model ?? throw new NullReferenceException()).Id;
        public string? Name => Model?.Name;
        public string? Description => Model?.Description;
        public bool IsEnabled => Model?.IsEnabled == true;
        public bool IsFaulted => Model?.IsFaulted == true;
        /// <summary>
        /// A faulted alert shows "Faulted (" plus its fault message and ")". Otherwise it shows the
        /// State value's text. Model must already be set.
        /// </summary>
        public string UIText => $"{Model!.Description}{Environment.NewLine}State: {(Model.IsFaulted ? $"Faulted ({Model.FaultMessage})" : Model.State.ToString())}";
    }
}
