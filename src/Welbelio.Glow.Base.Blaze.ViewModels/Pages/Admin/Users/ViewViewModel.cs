/*
 * Loads one user's descriptor and login history over a channel and shows the logins as a list that
 * can be filtered by text on an admin page. Load fetches the full user list, picks the entry whose
 * Id matches UserId, then requests that user's logins and rebuilds the list from them. Timestamps
 * are converted to local time, and device info is looked up in the response's metadata map. The
 * filter delegate reads FilterText each time it runs, so the text must be stored before the list
 * is filtered again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal;
using UserDescriptor = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List.Response.UserDescriptor;
using UserManagement_List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;
using UserManagement_UserLogins = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ViewViewModel : ViewModelBase
{
    public readonly long UserId;
    
    public List<UserLoginsMV> UserLogins_Filtered
    {
        get => UserLogins.GetFiltered();
    }

    public UserDescriptor User { get; set; }
    public string FilterText { get; private set; }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class UserLoginsMV
    {
        public string IP { get; set; }
        public DeviceTypes DeviceType { get; set; }
        public AuthMethods AuthMethod { get; set; }
        public DateTime LocalTimestamp { get; set; }

        public string TimestampStr => LocalTimestamp.ToString(Helpers.FullDateTimePattern);

        /// <summary>
        /// <see cref="UserManagement_UserLogins.Response.LoginInfo.DeviceInfoMetadataId"/>
        /// </summary>
        public string DeviceInfoStr { get; set; }

        public string FullString
        {
            get
            {
                return TimestampStr + " \t IP: " + IP + " \t Device : " + DeviceInfoStr;
            }
        }
    }

    public VFFilteredList<UserLoginsMV> UserLogins { get; set; } = new VFFilteredList<UserLoginsMV>();

    public ViewViewModel(IBusyPage BusyPage, IChannel Channel, long UserId) : base(BusyPage, Channel)
    {
        this.UserId = UserId;

        // The delegate reads FilterText when it runs, not when it is assigned here, so
        // ReApplyFilter(string) changes the results without replacing the delegate. Null entries
        // and blank text always pass. Otherwise an entry matches if the text appears in its
        // formatted timestamp, short date, device type name, IP or device info string.
        UserLogins.Filter = entity =>
        {
            var text = FilterText;
            if (entity is null || string.IsNullOrWhiteSpace(text))
                return true;

            return entity.TimestampStr.ContainsInvariant(text, false) ||
                   entity.LocalTimestamp.ToShortDateString().ContainsInvariant(text, false) ||
                   entity.DeviceType.ToString().ContainsInvariant(text, false) ||
                   entity.IP.ContainsInvariant(text, false) ||
                   entity.DeviceInfoStr.ContainsInvariant(text, false);
        };
    }

    public async Task Load()
    {
        // fetch user info
        {
            var req = new UserManagement_List.Request();

            var rsp = await Channel.SendSystemRequestAsync<UserManagement_List.Response>(req);
            if (
                (rsp is null) ||
                (rsp.IsSuccess == false)
            )
                throw new Exception("Could not get Users" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());

            // Users arrives as a whole list and is searched here; a null Users list or no matching
            // Id leaves User null, and the next check turns that into an exception.
            User = rsp.Users?.FirstOrDefault(u => u.Id == UserId);

            if (User is null)
                throw new Exception("User not found!");

            // Logins are requested only after the user was found, so a missing user stops before
            // the second request is sent.
            await updateUserLogins();
        }
    }

    private async Task updateUserLogins()
    {
        // fetch user account info
        var req = new UserManagement_UserLogins.Request()
        {
            UserId = UserId
        };

        var rsp = await Channel.SendSystemRequestAsync<UserManagement_UserLogins.Response>(req);
        if (
            (rsp is null) ||
            (rsp.IsSuccess == false)
        )
            throw new Exception("Could not get user account info" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());

        // add to ui
        UserLogins.Clear();

        // The list is cleared before this null check, so a successful response without Logins
        // leaves it empty instead of keeping entries from an earlier load.
        if (rsp.Logins is not null)
            foreach (var a in rsp.Logins)
            {
                // When Metadata_DeviceInfo is null, DeviceInfoStr stays null, and the filter then
                // receives null from that entry's device info.
                UserLogins.Add(
                    new()
                    {
                        IP = a.IP,

                        AuthMethod = a.AuthMethod,
                        DeviceType = a.DeviceType,

                        LocalTimestamp = a.Timestamp.ToLocalTime(),
                        DeviceInfoStr = rsp.Metadata_DeviceInfo?.TryGetOrDefault(a.DeviceInfoMetadataId)
                    }
                );
            }
    }

    public void ReApplyFilter() => UserLogins.ReApplyFilter();

    /// <summary>
    /// The text is stored first because the filter delegate reads FilterText during the re-filter
    /// that follows.
    /// </summary>
    public void ReApplyFilter(string text)
    {
        FilterText = text;

        ReApplyFilter();
    }
}
