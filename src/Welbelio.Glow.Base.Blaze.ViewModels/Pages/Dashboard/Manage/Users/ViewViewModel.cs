/*
 * Loads one user for a detail view by requesting the full user list and picking the entry whose Id
 * equals the UserId given at construction. Load throws when the response fails or when no entry
 * matches.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.List.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ViewViewModel : ViewModelBase
    {
        public readonly Int64 UserId;
        public User? User { get; set; }

        public ViewViewModel(IBusyPage BusyPage, IChannel Channel, Int64 UserId)
            : base(BusyPage, Channel)
        {
            this.UserId = UserId;
        }

        #region methods

        public async Task Load()
        {
            var req = new Request();
            var rsp = await Channel.SendRequestAsync<Response>(req);

            if (rsp is null || !rsp.IsSuccess)
                throw new Exception("Could not get Users" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());

            // If ids repeat, the first match wins. A null Users list yields null here and falls
            // into the not-found error.
            User = rsp.Users?.FirstOrDefault(u => u.Id == UserId);

            if (User is null)
                throw new Exception("User not found!");
        }

        #endregion
    }
}
