/*
 * Backs a page that edits one of the current user's devices over the channel. LoadAsync fetches
 * the device list, picks the entry whose Id equals EditingId and copies its fields into the
 * bindable properties. btn_Save_Click sends those properties back as an update request inside a
 * busy operation. LoadAsync has to run first; if it doesn't, saving sends null text fields and
 * default notification settings. Load failures throw, while save failures are shown to the user
 * and reported as false.
 */
using Welbelio.Glow.API.Internal;
using DeviceList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.List;
using DeviceUpdate = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Update;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Devices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EditViewModel : ViewModelBase
    {
        public readonly long EditingId;

        public EditViewModel(IBusyPage BusyPage, IChannel Channel, long EditingId) : base(BusyPage, Channel)
        {
            this.EditingId = EditingId;
        }

        /// <summary>
        /// Computed once and shared by every instance of this view model.
        /// </summary>
        private static readonly IEnumerable<IncidentTypes> cached_IncidentTypeValues = EnumExtensions.GetValuesAsUnderlyingType<IncidentTypes>();
        public IEnumerable<IncidentTypes> IncidentTypeValues => cached_IncidentTypeValues;

        public string? DeviceName { get; set; }
        public string? Description { get; set; }
        public string? Comment { get; set; }
        public bool NotificationsEnabled_Incidents { get; set; }
        public IncidentTypes NotificationFilter_Incidents_MinLevel { get; set; }

        public async Task LoadAsync()
        {
            var request = new DeviceList.Request();
            var rsp = await this.Channel.SendSystemRequestAsync<DeviceList.Response>(request);
            // A null response and an unsuccessful one are handled alike; the server's message,
            // when present, is appended on a new line.
            if (rsp is null || !rsp.IsSuccess)
                throw new Exception("Could not get user devices" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis(true));
            // The whole list is fetched and filtered locally by EditingId, so an id that is not in
            // the list throws here.
            var dev = rsp.Devices.FirstOrDefault(dev => dev.Id == this.EditingId);
            if (dev is null)
                throw new Exception("Device not found!");
            this.DeviceName = dev.Name;
            this.Description = dev.Description;
            this.Comment = dev.Comment;
            // Only the Incidents bit is kept as a bool, and save rebuilds the mask from this bool
            // alone.
            this.NotificationsEnabled_Incidents = dev.NotificationsEnabled.HasFlag(DeviceNotificationTypes.Incidents);
            this.NotificationFilter_Incidents_MinLevel = dev.NotificationFilter_Incidents_MinLevel;
        }

        public async Task<bool> btn_Save_Click()
        {
            // Paired with EndOperation in the finally block, so the busy state ends on success, on
            // error and on every return.
            await this.StartOperation("DEVICES");
            try
            {
                try
                {
                    // The notification mask is None plus Incidents when that option is on, so any
                    // other flags the device had are sent as cleared.
                    var cmd = new DeviceUpdate.Request()
                    {
                        Id = this.EditingId,
                        Name = this.DeviceName,
                        Description = this.Description,
                        Comment = this.Comment,
                        NotificationsEnabled = DeviceNotificationTypes.None | (NotificationsEnabled_Incidents ? DeviceNotificationTypes.Incidents : DeviceNotificationTypes.None),
                        NotificationFilter_Incidents_MinLevel = this.NotificationFilter_Incidents_MinLevel
                    };
                    var cmd_rsp = await this.Channel.SendSystemRequestAsync<DeviceUpdate.Response>(cmd);
                    if (cmd_rsp is null || !cmd_rsp.IsSuccess)
                        throw new Exception("Could not update device" + Environment.NewLine + cmd_rsp?.Message?.WrapWithParenthesis(true));
                    await this.ShowOperationSuccess("Device has been updated successfully!");
                    return true;
                }
                catch (Exception ex)
                {
                    // The error is shown on the page instead of being rethrown, so the caller
                    // tells outcomes apart only by the returned bool.
                    await this.ShowOperationError(ex.Message);
                    return false;
                }
            }
            finally
            {
                await this.EndOperation();
            }
        }
    }
}
