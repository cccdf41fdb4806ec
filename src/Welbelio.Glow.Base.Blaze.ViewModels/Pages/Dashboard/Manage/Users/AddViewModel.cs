/*
 * Drives a form that adds an existing user to a quantum space with one or more roles. LoadAsync
 * fills AvailableUsers from a system user-list request and AvailableRoles from a role-list
 * request. The page builds SelectedRoles through the add and delete handlers and picks
 * SelectedUser. btn_Save_Click then turns the chosen rows into role ids and sends one add request.
 * Failures are shown through ShowOperationError rather than thrown to the caller, and the nested
 * wrappers give the raw response models display text and null-tolerant accessors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class AddViewModel : ViewModelBase
	{

		#region Constructors
		public AddViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }
		#endregion

		#region Properties
		public UserMV SelectedUser { get; set; }

		public List<RoleEntryMV> SelectedRoles { get; set; } = [];

		public List<UserMV> AvailableUsers { get; set; } = [];

		public List<RoleMV> AvailableRoles { get; set; } = [];

		#endregion

		#region Methods
		public async Task LoadAsync()
		{
			var userList = await Channel.SendSystemRequestAsync<Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Response>(new Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Request());

			if(userList == null || userList.IsSuccess == false || userList.Users == null)
			{
				await ShowOperationError("Could not get available users!" + Environment.NewLine + userList?.Message?.WrapWithParenthesis());
				// A failed user list stops here, so roles are not requested and AvailableRoles
				// keeps whatever it held.
				return;
			}
			else
			{
				// Clearing only on success keeps the previous list after a failed reload and
				// avoids duplicates after a good one.
				AvailableUsers.Clear();

				if(userList.Users != null)
					foreach(var item in userList.Users)
						AvailableUsers.Add(new() { Model = item });
			}

			var roleList = await Channel.SendRequestAsync<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response>(new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request { });

			if(roleList == null || roleList.IsSuccess == false || roleList.Roles == null)
			{
				await ShowOperationError("Could not get available roles!" + Environment.NewLine + roleList?.Message?.WrapWithParenthesis());
			}
			else
			{
				AvailableRoles.Clear();

				if(roleList.Roles != null)
					foreach(var item in roleList.Roles)
						AvailableRoles.Add(new() { Model = item });
			}
		}

		public async Task<bool> btn_Save_Click()
		{
			try
			{
				await StartOperation("ADDING USER");

				if(SelectedUser == null)
					throw new Exception("No user selected");

				// Placeholder rows with no Role are skipped. A RoleMV whose Model is null still
				// passes the filter, has a null Id and throws, and the catch below reports that as
				// an error.
				var roles = SelectedRoles.Where(r => r.Role != null).Select(r => r.Id ?? throw new NullReferenceException()).GetUnique().ToList();

				if(roles.Count == 0)
					throw new Exception("No roles selected for user");

				var addReq = new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Request
				{
					UserId = SelectedUser.Id,
					Roles = roles
				};
				var addRes = await Channel.SendRequestAsync<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Response>(addReq);

				// A null response and a failed one both land here, since a null addRes makes the
				// comparison false.
				if(addRes?.IsSuccess != true)
					throw new Exception("Could not add user" + Environment.NewLine + addRes?.Message?.WrapWithParenthesis());

				await ShowOperationSuccess("User has been added successfully!");
			}
			catch(Exception ex)
			{
				await ShowOperationError(ex.Message);
				// The finally block still calls EndOperation before false reaches the caller.
				return false;
			}
			finally
			{
				await EndOperation();
			}

			return true;
		}

		public void btn_Role_Add_Click()
		{
			// The new row starts as None and is ignored by btn_Save_Click until a role is picked
			// for it.
			SelectedRoles.Add(new RoleEntryMV { Role = null });
		}

		public void btn_Role_Delete_Click(RoleEntryMV ctx)
		{
			if(ctx != null)
				_ = SelectedRoles.Remove(ctx);
		}
		#endregion

		#region Subclasses

		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class RoleEntryMV
		{
			public RoleMV Role { get; set; }

			public long? Id => Role?.Id;

			public string Name => Role?.Name;

			public override string ToString() => Role?.Name;

			public bool IsNone => Role == null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class UserMV
		{
			public Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Response.UserDescriptor Model { get; set; }

			/// <summary>
			/// Unlike the other accessors this throws on a null Model; during save that exception
			/// is caught and shown as an error.
			/// </summary>
			public long Id => (Model ?? throw new NullReferenceException()).Id;
			public string Name => Model?.Name;
			public string Username => Model?.Username;

			public override string ToString() => Model?.Username + "  ( " + Model?.Name + " )";
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class RoleMV
		{
			public Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role Model { get; set; }

			public long? Id => Model?.Id;
			public string Name => Model?.Name;

			public override string ToString() => Model?.Name;

			public bool IsNone => Model == null;
		}
		#endregion
	}
}
