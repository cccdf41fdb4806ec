/*
 * Loads one user and the full role catalogue, then edits which roles that user holds. LoadAsync
 * fills UserName, Name and AvailableRoles, and seeds SelectedRoles with entries that share the
 * RoleMV objects in AvailableRoles. The add and delete handlers change SelectedRoles in memory
 * only. btn_Save_Click sends the ids of the non-blank entries with EditingUserId, bracketed by
 * StartOperation and EndOperation.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EditViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor. It is used to pick the user out of the list and as UserId
        /// in the save request.
        /// </summary>
        public readonly long EditingUserId;

        public string UserName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// For example, UserName "admin" and Name "Admin User" give "admin ( Admin User )". A null
        /// part adds nothing to the concatenation.
        /// </summary>
        public string UserUIText { get => UserName + " ( " + Name + " )"; }

        public List< RoleEntryMV > SelectedRoles { get; set; } = [];
        public List< RoleMV > AvailableRoles { get; set; } = [];

        public EditViewModel( IBusyPage BusyPage, IChannel Channel, long EditingUserId ) : base( BusyPage, Channel )
        {
            this.EditingUserId = EditingUserId;
        }

        public async Task LoadAsync()
        {
            //Load user
            Request ListUsersRequest = new();
            // The request is sent with no properties set, and the wanted user is found client-side
            // at the next lookup by EditingUserId.
            Response? ListUsersResponse = await Channel.SendRequestAsync< Response >( ListUsersRequest );
            // A failure to load the user throws to the caller, unlike a failure to load roles,
            // which is shown as an error instead.
            if( ListUsersResponse is null || ListUsersResponse.IsSuccess == false )
            {
                throw new Exception( "Could not get Users" + System.Environment.NewLine + ListUsersResponse?.Message.WrapWithParenthesis() );
            }
            Response.User? User = ListUsersResponse.Users?.FirstOrDefault( u => u.Id == EditingUserId );
            if( User is null )
            {
                throw new Exception( "User not found!" );
            }
            UserName = User.Username;
            Name = User.Name;
            List< Response.User.RoleInfo >? UserRoles = User.Roles;

            //Load available roles
            Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request ListRolesRequest = new();
            Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response? ListRolesResponse = await Channel.SendRequestAsync< Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response >( ListRolesRequest );
            if( ListRolesResponse is null || ListRolesResponse.IsSuccess == false || ListRolesResponse.Roles is null )
            {
                // Returning here leaves AvailableRoles and SelectedRoles as they were before the
                // call.
                await ShowOperationError( "Could not get available roles!" + System.Environment.NewLine + ListRolesResponse?.Message.WrapWithParenthesis() );
                return;
            }
            // Clearing keeps a repeated load from duplicating the available list.
            AvailableRoles.Clear();
            if( ListRolesResponse.Roles is not null )
            {
                foreach( Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role r in ListRolesResponse.Roles )
                {
                    AvailableRoles.Add( new RoleMV { Model = r } );
                }
            }

            // A null Roles list counts as empty, and null entries are skipped.
            foreach( Response.User.RoleInfo? roleInfo in UserRoles ?? new List< Response.User.RoleInfo >() )
            {
                if( roleInfo is null )
                {
                    continue;
                }
                // A role the user holds that is missing from the available list is dropped without
                // notice. A match reuses the existing RoleMV instance rather than a copy.
                RoleMV? UserRole = AvailableRoles.FirstOrDefault( r => r.Id == roleInfo.Id );
                if( UserRole is not null )
                {
                    SelectedRoles.Add( new RoleEntryMV { Role = UserRole } );
                }
            }
        }
        public async Task< bool > btn_Save_Click()
        {
            await StartOperation( "EDIT USER" );
            try
            {
                try
                {
                    // Blank entries (Role null) are filtered out before the ids are taken and
                    // passed through GetUnique. For example, [role 3, blank] leaves one id, while
                    // all-blank entries give a count of 0 and raise the error below.
                    if( SelectedRoles.Where( r => r.Role != null ).Select( r => r.Id ?? throw new System.NullReferenceException() ).GetUnique().ToList().Count == 0 )
                    {
                        throw new Exception( "No roles selected for user" );
                    }
                    Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Request EditUserRequest = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Request
                    {
                        UserId = EditingUserId,
                        Roles = SelectedRoles.Where( r => r.Role != null ).Select( r => r.Id ?? throw new System.NullReferenceException() ).GetUnique().ToList()
                    };
                    Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Response? EditUserResponse = await Channel.SendRequestAsync< Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Response >( EditUserRequest );
                    if( EditUserResponse is null || EditUserResponse.IsSuccess == false )
                    {
                        throw new Exception( "Could not update user" + System.Environment.NewLine + EditUserResponse?.Message.WrapWithParenthesis() );
                    }

                    await ShowOperationSuccess( "User has been updated successfully!" );
                    return true;
                }
                catch( Exception caught )
                {
                    // Validation errors and channel failures both arrive here and are shown with
                    // their message, and false tells the caller the save did not happen.
                    await ShowOperationError( caught.Message );
                    return false;
                }
            }
            finally
            {
                // Runs after either return, so every StartOperation is paired with an
                // EndOperation.
                await EndOperation();
            }
        }

        public void btn_Role_Add_Click()
        {
            // Adds a blank slot that save ignores until a role is assigned to it.
            SelectedRoles.Add( new RoleEntryMV() { Role = null } );
        }

        public void btn_Role_Delete_Click( RoleEntryMV? ctx )
        {
            if( ctx is null )
            {
                return;
            }
            // RoleEntryMV does not override Equals, so this removes the exact instance passed in.
            SelectedRoles.Remove( ctx );
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class RoleEntryMV
        {
            public RoleMV? Role { get; set; }

            /// <summary>
            /// Null for a blank entry. It throws if the referenced RoleMV has no Model.
            /// </summary>
            public long? Id { get => Role?.Id; }
            public string? Name { get => Role?.Name; }

            public override string? ToString()
            {
                return Role?.Name;
            }
            public bool IsNone { get => Role is null; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class RoleMV
        {
            public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role? Model { get; set; }

            /// <summary>
            /// Throws instead of returning a default when Model is null. RoleMV objects built in
            /// LoadAsync always get a Model from the roles response.
            /// </summary>
            public long Id { get => Model?.Id ?? throw new System.NullReferenceException(); }

            public string? Name { get => Model?.Name; }
            public override string? ToString()
            {
                return Model?.Name;
            }
            /// <summary>
            /// True only for a RoleMV created without a Model.
            /// </summary>
            public bool IsNone { get => Model is null; }
        }

    }
}
