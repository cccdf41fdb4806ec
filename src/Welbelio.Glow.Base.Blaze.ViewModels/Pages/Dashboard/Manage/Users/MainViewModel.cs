/*
 * Lists users fetched over the channel, wraps each in a UserMV, filters them by text against
 * username or name, and deletes a user after confirmation. The filter predicate set in the
 * constructor reads FilterText whenever it runs, so ReApplyFilter(string) stores the text before
 * rescanning. Deletion runs between StartOperation and EndOperation, and the finally block ends
 * the operation on early returns and exceptions alike. After a successful delete, the whole list
 * is reloaded through LoadAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List;
using DeleteUser = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {
        #region fields

        public const string MsgBoxTitle = "USERS";

        #endregion

        #region properties

        public List<UserMV> Users_Filtered => Users.GetFiltered();
        public string? FilterText { get; private set; }

        public VFFilteredList<UserMV> Users { get; } = [];

        #endregion

        #region construction

        public MainViewModel(IBusyPage BusyPage, IChannel Channel)
            : base(BusyPage, Channel)
        {
            // The predicate reads FilterText on each call instead of capturing a value, so
            // changing the text and rescanning is enough. Null entries and blank text always pass,
            // so an empty filter shows every user.
            Users.Filter = _user =>
            {
                var filter = FilterText;
                if (_user is null || string.IsNullOrWhiteSpace(filter))
                    return true;

                // A user matches when either username or name contains the text. A missing model
                // or field counts as no match, because null == true is false.
                return _user.Model?.Username?.ContainsInvariant(filter) == true || _user.Model?.Name?.ContainsInvariant(filter) == true;
            };
        }

        #endregion

        #region methods

        // rescan users for currently applied filter text
        public void ReApplyFilter() => Users.ReApplyFilter();

        // rescan users for new filter
        public void ReApplyFilter(string text)
        {
            // The text must be stored before rescanning, since the predicate reads FilterText.
            FilterText = text;
            ReApplyFilter();
        }

        #endregion

        #region methods : operations

        public async Task LoadAsync()
        {
            var req = new Request();
            var rsp = await Channel.SendRequestAsync<Response>(req);

            // On failure this throws instead of showing a message, so callers must handle it.
            // Users is left untouched in that case.
            if (rsp is null || !rsp.IsSuccess)
                throw new Exception("Could not get Users" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());

            // The list is cleared only after a successful response, so a failed reload keeps the
            // previous list. A null Users collection in the response leaves the list empty.
            Users.Clear();

            if (rsp.Users is not null)
            {
                foreach (var user in rsp.Users)
                    Users.Add(new() { Model = user });
            }
        }

        public async Task btn_Delete_User_Click(UserMV? ctx)
        {
            await StartOperation(MsgBoxTitle);

            try
            {
                if (ctx is null)
                {
                    await ShowOperationError("No user selected!");
                    return;
                }

                string opMsg = $"Are you sure you want to delete user '{ctx.Model!.Username}' {ctx.Model.Name?.WrapWithParenthesis()} from quantum space ?";
                // Anything other than an explicit true, whether Cancel or null, aborts the delete.
                // The finally block still ends the operation.
                if (true != await ShowOperationOkCancel(opMsg, OperationIcons.Warning, "Cancel", "Delete!"))
                    return;

                BusyOperationIcon = OperationIcons.Loading;

                var req = new DeleteUser.Request()
                {
                    UserId = ctx.Id,
                };

                var rsp = await Channel.SendRequestAsync<DeleteUser.Response>(req);

                if (rsp is null || !rsp.IsSuccess)
                {
                    await ShowOperationError("Could not delete User" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());
                    return;
                }

                // The whole list is reloaded instead of removing the entry locally. If LoadAsync
                // throws, the catch below receives the exception and no success message is shown.
                await LoadAsync();
                await ShowOperationSuccess("User deleted successfully!");
            }
            catch (Exception ex)
            {
                // Exceptions are passed to DebugEx.Assert and are not rethrown here.
                DebugEx.Assert(ex, "Unhandled exception");
            }
            finally
            {
                await EndOperation();
            }
        }

        #endregion

        #region class : UserMV

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class UserMV
        {
            public User? Model { get; set; }

            /// <summary>
            /// Unlike the other properties, Id dereferences Model without a null check.
            /// </summary>
            public long Id => Model!.Id;
            public string? Username => Model?.Username;
            public string? Name => Model?.Name;
            /// <summary>
            /// Example: username "ann" with a null name gives "ann (  )".
            /// </summary>
            public string? UITitle => $"{Username} ( {Name} )";
            /// <summary>
            /// With null Roles, this joins an empty sequence and gives "Roles : ".
            /// </summary>
            public string? UIText => $"Roles : {string.Join(", ", Model?.Roles?.Select(_ => _.Name) ?? [])}";
        }

        #endregion
    }
}
