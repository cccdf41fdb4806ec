/*
 * Admin page state for managing users. It fetches the user list over the channel, wraps each entry
 * in a UserMV row and keeps the rows in a filtered list that matches FilterText against username,
 * name and email. The delete and enable/disable actions each open an operation with
 * StartOperation, ask for confirmation, send one request and report the result, and EndOperation
 * in a finally block always closes it. After a delete the whole list is reloaded from the server.
 * After enable/disable only the affected row is updated in place.
 */
using System.ComponentModel;
using Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Delete;
using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    /// <summary>
    /// Title passed to StartOperation by both user actions, so their dialogs share one heading.
    /// </summary>
    private const string msgBoxTitle = "USERS";

    public List<UserMV> Users_Filtered => Users.GetFiltered();

    public string FilterText { get; private set; }

    public VFFilteredList<UserMV> Users { get; } = new();

    public MainViewModel(IBusyPage BusyPage, IChannel Channel)
        : base(BusyPage, Channel)
    {
        // Users_Filter reads FilterText when it runs, so changing the text has no effect until
        // ReApplyFilter is called.
        Users.Filter = Users_Filter;
    }

    public void ReApplyFilter()
    {
        Users.ReApplyFilter();
    }

    public void ReApplyFilter(string text)
    {
        // Assigned before reapplying because the filter callback reads this property rather than
        // receiving the text.
        FilterText = text;

        ReApplyFilter();
    }

    /// <summary>
    /// Failure is reported by throwing, not by a dialog. The Clear happens only after the success
    /// check, so a failed request keeps the rows already shown, while a successful response with
    /// null Users leaves the list empty.
    /// </summary>
    public async Task UpdateUsers()
    {
        var req = new List.Request();
        var rsp = await Channel.SendSystemRequestAsync<List.Response>(req);

        if (rsp is null || !rsp.IsSuccess)
        {
            // With a null response, rsp?.Message yields null and adds nothing, so the text is just
            // "Could not get Users" plus a newline.
            throw new Exception("Could not get Users" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());
        }

        Users.Clear();

        if (rsp.Users is not null)
        {
            foreach (var u in rsp.Users)
            {
                // IsOnline and IsEnabled are copied into the row once per load, so later changes
                // appear only after another UpdateUsers or an explicit set.
                Users.Add(
                    new UserMV()
                    {
                        Model = u,
                        IsOnline = u.IsOnline(),
                        IsEnabled = u.IsEnabled,
                    }
                );
            }
        }
    }

    public async Task btn_Delete_User_Click(UserMV ctx)
    {
        // Called outside the try, so the finally's EndOperation pairs with it on every path after
        // it returns.
        await StartOperation(msgBoxTitle);

        try
        {
            if (ctx is null)
            {
                await ShowOperationError("No user selected!");
            }
            else
            {
                string msg = $"Are you sure you want to delete user '{ctx.Model.Username}' {ctx.Model.Name?.WrapWithParenthesis()} ?";

                if (
                    await ShowOperationOkCancel(
                        msg,
                        Welbelio.OperationIcons.Question,
                        CancelButton: "Cancel",
                        OKButton: "Delete!"
                    )
                )
                {
                    // The loading icon is set only after the user confirms, so cancelling leaves
                    // the dialog unchanged.
                    BusyOperationIcon = Welbelio.OperationIcons.Loading;

                    var req = new Delete.Request()
                    {
                        UserName = ctx.Model.Username,
                    };
                    var rsp = await Channel.SendSystemRequestAsync<Delete.Response>(req);

                    if (rsp is null || !rsp.IsSuccess)
                    {
                        await ShowOperationError("Could not delete User" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());
                    }
                    else
                    {
                        // Reloads from the server instead of removing the row locally. If this
                        // throws, the catch below shows the error and no success message is shown.
                        await UpdateUsers();
                        await ShowOperationSuccess("User deleted successfully!");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            // Any exception, including one thrown by UpdateUsers, ends up here as a message for
            // the user.
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task ctxMenu_EnableDisable_Click(UserMV ctx)
    {
        await StartOperation(msgBoxTitle);

        try
        {
            if (ctx is null)
            {
                return;
            }

            // Example: IsEnabled true gives newState false and actionStr "Disable", so the button
            // reads "Disable!" and the success text ends with "disabled".
            var newState = !ctx.Model.IsEnabled;
            string actionStr = newState ? "Enable" : "Disable";
            string msg = $"Are you sure you want to {actionStr.ToUpper()} user '{ctx.Model.Username}'?";

            if (
                !await ShowOperationOkCancel(
                    msg,
                    Welbelio.OperationIcons.Question,
                    CancelButton: "Cancel",
                    OKButton: $"{actionStr}!"
                )
            )
            {
                return;
            }

            BusyStatusMsg = "Sending request...";
            BusyOperationIcon = Welbelio.OperationIcons.Loading;

            var rsp = await Channel.SendSystemRequestAsync<EnableDisable.Response>(new EnableDisable.Request() { Id = ctx.Model.Id, NewState = newState });

            if (rsp is null || !rsp.IsSuccess)
            {
                await ShowOperationError("Request failed" + Environment.NewLine + "Message : " + (rsp?.Message ?? "Could not reach lighthouse"));
                return;
            }

            // The model and the row flag are both set because UserMV.IsEnabled is a separate copy,
            // filled from the model only in UpdateUsers.
            ctx.Model.IsEnabled = newState;

            ctx.IsEnabled = newState;

            await ShowOperationSuccess($"User '{ctx.Model.Username}' has been successfully {actionStr.ToLower()}d!");
        }
        catch (Exception ex)
        {
            // This path only passes the exception to DebugEx.Assert and shows no dialog. The
            // finally block still ends the operation.
            DebugEx.Assert(ex, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    private bool Users_Filter(UserMV _user)
    {
        string filtertxt = FilterText;

        // A null row or a blank filter keeps every row visible.
        if (_user is null || string.IsNullOrWhiteSpace(filtertxt))
        {
            return true;
        }

        // Comparing with == true skips null models or fields, so a row is kept if any one of the
        // three fields contains the text.
        if (_user.Model?.Username?.ContainsInvariant(filtertxt) == true)
        {
            return true;
        }

        if (_user.Model?.Name?.ContainsInvariant(filtertxt) == true)
        {
            return true;
        }

        if (_user.Model?.Email?.ContainsInvariant(filtertxt) == true)
        {
            return true;
        }

        return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class UserMV
    {
        /// <summary>
        /// Must be set before any of the derived properties below is read, because they dereference
        /// it without a null check.
        /// </summary>
        public UserDescriptor Model { get; set; }

        public long Id
        {
            get => Model.Id;
        }

        public DateTime CreatedTimestampLocal
        {
            get => Model.CreatedTimestamp.ToLocalTime();
        }

        public DateTime LastUpdateTimestampLocal
        {
            get => Model.LastUpdateTimestamp.ToLocalTime();
        }

        public string AllowedIp
        {
            // A null AllowedIp is displayed as "None (localhost)" instead of being left empty.
            get => Model.AllowedIp ?? "None (localhost)";
        }

        public bool IsOnline { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsSuspended
        {
            get => Model.IsSuspended;
        }

        public string IsOnlineStr => IsOnline ? "User is online" : "User is offline";
    }
}
