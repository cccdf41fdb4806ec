/*
 * Backs the IP filter list page. LoadAsync fetches all filters and wraps each in a FilterMV inside
 * a filtered list whose predicate matches FilterText against name and description.
 * ReApplyFilter(text) stores the text and then reapplies the predicate. Deleting asks for
 * confirmation, sends a delete request and then reloads the whole list. The busy operation started
 * by the delete handler is ended in its finally block on every path, including early returns.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.Delete;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.List;
using System.ComponentModel;
using DeleteFilterChannelMessage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.Delete;
using GetFilterChannelMessage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.List;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.IPFiltering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MainViewModel : ViewModelBase
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class FilterMV
		{
			public GetFilterChannelMessage.Response.Filter Model { get; set; } = null!;
			/// <summary>
			/// Unlike the other properties, which fall back to null or false, Id throws when Model
			/// is unset.
			/// </summary>
			public long Id => (Model ?? throw new NullReferenceException()).Id;
			public string? Name => Model?.Name;
			public string? Description => Model?.Description;
			public bool IsEnabled => Model?.IsEnabled ?? false;
			/// <summary>
			/// Assumes Model is set, and puts the description, deny list and exclude list on three
			/// lines, with null values concatenated as empty text.
			/// </summary>
			public string UIText => Model!.Description + Environment.NewLine
				+ "Deny: " + Model.DenyIPs + Environment.NewLine
				+ "Exclude: " + Model.ExcludeIPs;
		}
		const string msgBoxTitle = "IP FILTERS";

		public VFFilteredList<FilterMV> Filters { get; } = new();
		public List<FilterMV> Filters_Filtered => Filters.GetFiltered();

		public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
		{
			// Filters uses OnFilterUsers as its predicate, and that predicate reads FilterText at
			// the time it is applied.
			Filters.Filter = OnFilterUsers;
		}

		public string? FilterText { get; private set; }
		public void ReApplyFilter()
		{
			Filters.ReApplyFilter();
		}
		public void ReApplyFilter(string? text)
		{
			FilterText = text;
			ReApplyFilter();
		}

		public async Task LoadAsync()
		{
			GetFilterChannelMessage.Request req = new();
			GetFilterChannelMessage.Response? response = await Channel.SendRequestAsync<GetFilterChannelMessage.Response>(req);
			if (response is null || !response.IsSuccess)
				throw new Exception("Could not get Filters" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

			// The list is cleared only after a successful response, so a failed load throws and
			// leaves the previous items in place.
			Filters.Clear();
			if (response.Filters is not null)
				foreach (GetFilterChannelMessage.Response.Filter item in response.Filters)
					Filters.Add(new FilterMV { Model = item });
		}

		public async Task btn_Delete_Filter_Click(FilterMV? ctx)
		{
			await StartOperation(msgBoxTitle);
			try
			{
				if (ctx is null)
				{ await ShowOperationError("No Filter selected!"); return; }

				string str = "Are you sure you want to delete Filter '" + ctx.Model.Name + "'?";
				// Only an explicit true result goes ahead, while cancel or a null result leaves
				// the list untouched.
				if (await ShowOperationOkCancel(str, OperationIcons.Delete, "Cancel", "Delete!", true) is true)
				{
					BusyOperationIcon = OperationIcons.Loading;
					DeleteFilterChannelMessage.Request req = new()
					{
						Id = ctx.Id
					};
					DeleteFilterChannelMessage.Response? response = await Channel.SendRequestAsync<DeleteFilterChannelMessage.Response>(req);
					if (response is null || !response.IsSuccess)
					{
						await ShowOperationError("Could not delete Filter" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
						// Returning inside the try still runs the finally, so EndOperation happens
						// here as well.
						return;
					}

					// If the reload throws, the catch asserts and the success message is skipped.
					await LoadAsync();

					await ShowOperationSuccess("Filter deleted successfully!");
				}
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Unhandled exception", false);
			}
			finally
			{
				await EndOperation();
			}
		}
		bool OnFilterUsers(FilterMV _user)
		{
			string? filter;
			// A null item or blank or whitespace filter text matches everything. Otherwise, with
			// FilterText "lan", a filter passes when either its name or its description contains
			// "lan".
			if (_user is null || string.IsNullOrWhiteSpace(filter = this.FilterText)) return true;
			return
				_user.Model?.Name?.ContainsInvariant(filter) == true ||
				_user.Model?.Description?.ContainsInvariant(filter) == true;
		}
	}
}
