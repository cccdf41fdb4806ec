/*
 * Backs a form that creates or edits one IP filter. When an id is given, LoadAsync fetches that
 * filter over the channel and copies its fields into the bindable properties. The save handler
 * sends every property back as one add/edit request, with a null Id when creating. Save wraps the
 * call in the base class's busy-operation start and end, reports the outcome and returns whether
 * it worked, while LoadAsync throws on failure instead of reporting.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View;
using System.ComponentModel;
using AddEditChannelMessage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit;
using GetFilterChannelMessage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.IPFiltering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class AddEditViewModel(IBusyPage BusyPage, IChannel Channel, long? EditingId) : ViewModelBase(BusyPage, Channel)
	{
		public readonly long? EditingId = EditingId;
		public bool IsEditing => EditingId.HasValue;
		public string? Name { get; set; }
		public string? Description { get; set; }
		public bool IsEnabled { get; set; } = true;
		public string? DenyIPs { get; set; }
		public string? ExcludeIPs { get; set; }

		public async Task LoadAsync()
		{
			// In create mode there is nothing to fetch, so the properties keep their defaults,
			// with IsEnabled starting as true.
			if (!IsEditing) return;
			Request req = new()
			{
				Id = EditingId!.Value
			};
			Response? response = await Channel.SendRequestAsync<Response>(req);
			// A null response and a response with IsSuccess false both throw, and the server's
			// message, if any, is appended on a new line.
			if (response is null || !response.IsSuccess)
				throw new Exception("Could not get Filters" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
			Name = response.Name;
			Description = response.Description;
			IsEnabled = response.IsEnabled;
			DenyIPs = response.DenyIPs;
			ExcludeIPs = response.ExcludeIPs;
		}

		public async Task<bool> btn_Save_Click()
		{
			await StartOperation("SAVING FILTER");
			try
			{
				AddEditChannelMessage.Request req = new()
				{
					Id = EditingId,
					Name = Name,
					Description = Description,
					IsEnabled = this.IsEnabled,
					DenyIPs = DenyIPs,
					ExcludeIPs = ExcludeIPs,
				};
				AddEditChannelMessage.Response? response = await Channel.SendRequestAsync<AddEditChannelMessage.Response>(req);
				// The throw stays inside the try so the catch shows the message through
				// ShowOperationError and returns false.
				if (response is null || !response.IsSuccess)
					throw new System.Exception("Could not save filters" + System.Environment.NewLine + response?.Message?.WrapWithParenthesis());

				await ShowOperationSuccess("Filters has been saved successfully!");
				return true;
			}
			catch (System.Exception ex)
			{
				await ShowOperationError(ex.Message);
				return false;
			}
			finally
			{
				// Runs on success and on failure, so the busy state opened by StartOperation is
				// always closed.
				await EndOperation();
			}
		}
	}
}
