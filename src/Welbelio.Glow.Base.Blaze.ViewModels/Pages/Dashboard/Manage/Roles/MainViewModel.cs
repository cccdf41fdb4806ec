/*
 * Backs a roles management page: it fetches the role list over the channel, wraps each role for
 * display, and narrows the list by free text matched against name and description. LoadAsync
 * replaces the whole list with the server's reply. The delete action brackets its work with the
 * base class's StartOperation and EndOperation, asks for confirmation, sends a delete request,
 * then reloads the list before reporting success. The filter reads FilterText each time it runs,
 * so ReApplyFilter(string) sets the text and then reapplies.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List;
using Welbelio.SPChannel;
using Welbelio.VFSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;


[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    private const string msgBoxTitle = "ROLES";

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class RoleMV
    {
        public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role Model { get; set; }
        /// <summary>
        /// Throws when Model is unset, while Name and Description just yield null.
        /// </summary>
        public long Id => (Model ?? throw new NullReferenceException()).Id;

        public string Name => Model?.Name;
        public string Description => Model?.Description;

        /// <summary>
        /// Reads Model without a null check, so it throws when Model is unset; it joins fifteen
        /// "label : value" lines with the platform newline, with no newline after the last.
        /// </summary>
        public string UIText => $"General : {Model.General}" + Environment.NewLine +
                               $"Services : {Model.Services}" + Environment.NewLine +
                               $"Holograms : {Model.Holograms}" + Environment.NewLine +
                               $"Entities : {Model.Entities}" + Environment.NewLine +
                               $"Incidents : {Model.Incidents}" + Environment.NewLine +
                               $"Logs : {Model.Logs}" + Environment.NewLine +
                               $"Management : {Model.Management}" + Environment.NewLine +
                               $"Management.Users : {Model.Management_Users}" + Environment.NewLine +
                               $"Management.Roles : {Model.Management_Roles}" + Environment.NewLine +
                               $"Management.IPFiltering : {Model.Management_IPFiltering}" + Environment.NewLine +
                               $"Management.Jobs : {Model.Management_Jobs}" + Environment.NewLine +
                               $"Management.Alerts : {Model.Management_Alerts}" + Environment.NewLine +
                               $"App.FeatureFlags : {Model.App_AppFeatureFlags}" + Environment.NewLine +
                               $"App.Caches : {Model.App_AppCaches}" + Environment.NewLine +
                               $"App.Jobs : {Model.App_AppJobs}";
    }

    public VFFilteredList<RoleMV> Roles { get; } = new();
    public List<RoleMV> Roles_Filtered => Roles.GetFiltered();
    public string FilterText { get; private set; }

    public MainViewModel(IBusyPage BusyPage, IChannel Channel) :
        base(BusyPage, Channel)
    {
        // A null item or blank filter text passes everything; otherwise an item is kept if its
        // name or description contains the text, e.g. filter "ops" keeps a role whose description
        // contains "ops".
        Roles.Filter = _user =>
        {
            // Copied once so both checks below test the same text.
            var filterText = FilterText;
            if (_user == null || string.IsNullOrWhiteSpace(filterText))
                return true;

            if (_user.Model?.Name?.ContainsInvariant(filterText) ?? false)
                return true;

            if (_user.Model?.Description?.ContainsInvariant(filterText) ?? false)
                return true;

            return false;
        };
    }

    public void ReApplyFilter()
    {
        Roles.ReApplyFilter();
    }

    public void ReApplyFilter(string text)
    {
        FilterText = text;
        ReApplyFilter();
    }

    public async Task LoadAsync()
    {
        var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request();
        var response = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response>(request);

        // Both a null reply and a failed reply throw before Clear runs, so a failed load leaves
        // the previous roles in the list.
        if (response == null || !response.IsSuccess)
            throw new Exception("Could not get Roles" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

        // If the reply carries no Roles collection, the list ends up empty.
        Roles.Clear();
        if (response.Roles is not null)
            foreach (var item in response.Roles)
                Roles.Add(new()
                {
                    Model = item
                });
    }

    public async Task btn_Delete_Role_Click(RoleMV ctx)
    {
        // Runs before the try, so the finally's EndOperation covers every exit after this point,
        // including cancel, errors and early returns.
        await StartOperation(msgBoxTitle);
        try
        {
            if (ctx is null)
            {
                await ShowOperationError("No role selected!");
                return;
            }

            var text = $"Are you sure you want to delete role '{ctx.Model.Name}'?";

            // Result is true only when the user picks the "Delete!" button; cancelling returns
            // early.
            var result = await ShowOperationOkCancel(text, OperationIcons.Question, "Cancel", "Delete!", true);

            if (!result)
                return;

            // Shown while the delete request is in flight.
            BusyOperationIcon = OperationIcons.Loading;

            var request = new Request()
            {
                Id = ctx.Id
            };

            var response = await Channel.SendRequestAsync<Response>(request);

            if (response is null || !response.IsSuccess)
            {
                await ShowOperationError("Could not delete role" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                return;
            }

            // Reloads before the success message; if the reload throws, the catch shows that error
            // instead, even though the role was already deleted.
            await LoadAsync();

            await ShowOperationSuccess("Role deleted successfully!");
        }
        catch (Exception ex)
        {
            // Asserts for debugging, then shows the exception text to the user.
            DebugEx.Assert(ex, "Unhandled exception");
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }
}
