/*
 * Backs a page that lists the user's devices and lets the user delete, enable or disable one.
 * Update asks the channel for the device list and rebuilds Devices as DeviceMV entries. Each
 * context-menu handler asks the user to confirm, sends a request, and reports the result, all
 * between StartOperation and EndOperation. EndOperation sits in finally, so it also runs after an
 * early return or an exception. A delete reloads the whole list through Update, while
 * enable/disable only changes the clicked entry.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK;
using Delete_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Delete.Request;
using Delete_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Delete.Response;
using List_Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.List.Request;
using List_Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.List.Response;
namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Devices;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
	public List<DeviceMV> Devices { get; set; } = new();

	public MainViewModel(IBusyPage BusyPage, IChannel Channel)
		: base(BusyPage, Channel) { }

	public async Task Update()
	{
		List_Response? res = await Channel.SendSystemRequestAsync<List_Response>(new List_Request());
		// A null or failed response throws before Devices is cleared, so the current list stays as
		// it was. The server message is added in parentheses only when one is present.
		if (res is null || !res.IsSuccess) throw new($"Could not get user devices{Environment.NewLine}{res?.Message?.WrapWithParenthesis(asSuffix: true)}");

		// The same list instance is emptied and refilled rather than replaced.
		Devices.Clear();

		// A response with no Devices leaves the list empty instead of failing.
		if (res.Devices is not null)
			foreach (var dev in res.Devices)
			{
				Devices.Add(new()
				{
					Id = dev.Id,
					DeviceId = dev.DeviceId,
					IsOnline = dev.IsOnline,
					IsEnabled = dev.IsEnabled,
					Name = dev.Name,
					Description = dev.Description,
					Comment = dev.Comment,
					NotificationsEnabled = dev.NotificationsEnabled,
					NotificationFilter_Incidents_MinLevel = dev.NotificationFilter_Incidents_MinLevel,
					DeviceType = dev.DeviceType,
					DevicePlatform = dev.DevicePlatform,
					LastKnownIP = dev.LastKnownIP,
					LastKnownLoginTimestamp = dev.LastKnownLoginTimestamp,
				});
			}
	}


	public async Task ctxMenu_Delete_Click(DeviceMV dev)
	{
		await StartOperation();
		try
		{
			// This check comes after StartOperation, so returning here still reaches EndOperation
			// in finally.
			if (dev is null) { await ShowOperationError("No device selected!"); return; }
			string s_DeviceName = dev.Name;
			var result = await ShowOperationOkCancel($"Are you sure you want to delete/forget device '{s_DeviceName}'?", OperationIcons.Warning, CancelButton: "Cancel", OKButton: "Delete!");
			// A cancel sends no request, and the finally block still ends the operation.
			if (!result) return;

			this.BusyStatusMsg = "Applying changes..";
			this.BusyOperationIcon = OperationIcons.Loading;

			Delete_Request req = new()
			{
				Id = dev.Id,
			};
			var res = await Channel.SendSystemRequestAsync<Delete_Response>(req);

			if (res is null || !res.IsSuccess)
			{
				await ShowOperationError($"Could not delete device{Environment.NewLine}{res?.Message?.WrapWithParenthesis(asSuffix: true)}");
				return;
			}

			// If this reload throws, the catch below shows the exception message and the success
			// message is skipped, even though the server already accepted the delete.
			await Update();

			await ShowOperationSuccess("Device deleted successfully!");
		}
		catch (Exception ex)
		{
			await ShowOperationError(ex.Message);
		}
		finally { await EndOperation(); }
	}

	public async Task ctxMenu_EnableDisable_Click(DeviceMV dev, bool enable)
	{
		await StartOperation();
		try
		{
			string s_act = enable ? "Enable" : "Disable";
			if (dev is null) { await ShowOperationError("No device selected!"); return; }
			string s_DeviceName = dev.Name;
			var result = await ShowOperationOkCancel($"Are you sure you want to {s_act} device '{s_DeviceName}'?", OperationIcons.Warning, CancelButton: "Cancel", OKButton: $"{s_act}!");
			if (!result) return;

			this.BusyStatusMsg = "Applying changes..";
			this.BusyOperationIcon = OperationIcons.Loading;

			API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.EnableDisable.Request req = new()
			{
				Id = dev.Id,
				Enable = enable,
			};
			var res = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.EnableDisable.Response>(req);

			if (res is null || !res.IsSuccess)
			{
				await ShowOperationError($"Could not {s_act} device{Environment.NewLine}{res?.Message?.WrapWithParenthesis(asSuffix: true)}");
				return;
			}

			// Only this local entry is updated; the list is not fetched again.
			dev.IsEnabled = enable;
			// The past tense is built by adding "d" to the action word, so "Enable" gives
			// "Enabled" and "Disable" gives "Disabled".
			await ShowOperationSuccess($"Device {s_act}d successfully!");
		}
		catch (Exception ex)
		{
			// Exceptions here go to DebugEx.Assert, not to ShowOperationError as in the delete
			// handler.
			DebugEx.Assert(ex, "Unhandled exception");
		}
		finally { await EndOperation(); }
	}



	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class DeviceMV
	{
		public long Id { get; set; }
		public Guid DeviceId { get; set; }
		public bool IsOnline { get; set; }
		public bool IsEnabled { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Comment { get; set; }
		public DeviceNotificationTypes NotificationsEnabled { get; set; }
		public IncidentTypes NotificationFilter_Incidents_MinLevel { get; set; }
		public DeviceTypes DeviceType { get; set; }
		public string DevicePlatform { get; set; }
		public string LastKnownIP { get; set; }
		public System.DateTime LastKnownLoginTimestamp { get; set; }


		public string IsOnlineStr => IsOnline ? "Device is online" : "Device is offline";

		/// <summary>
		/// Shows the timestamp twice: once after ToLocalTime and once as stored. The part labelled
		/// UTC is the raw stored value.
		/// </summary>
		public string LastKnownLoginTimestampStr => $"Local : {LastKnownLoginTimestamp.ToLocalTime().ToLongDateString()} ({LastKnownLoginTimestamp.ToLocalTime().ToShortTimeString()}),  UTC : {LastKnownLoginTimestamp.ToLongDateString()} ({LastKnownLoginTimestamp.ToShortTimeString()})";

		/// <summary>
		/// Checks the Incidents bit of the flags value, and shows the minimum level only when that
		/// bit is set.
		/// </summary>
		public string IncidentNotificationsStr => NotificationsEnabled.HasFlag(DeviceNotificationTypes.Incidents) ? $"Enabled (Minimum Level:{NotificationFilter_Incidents_MinLevel})" : "Disabled";
	}
}
