using Microsoft.EntityFrameworkCore;
using GetUserInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.GetUserInfo;
using UserList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class mainChannel
{
    /// <summary>
    /// Id, role and privileges of one account, looked up by user name (case-insensitive); no name
    /// means the connected user (Blaze asks so right after logging in).
    /// Admins may look up anyone, other users only themselves.
    /// </summary>
    private async Task<GetUserInfo.Response> handle_userManagement_GetUserInfo(GetUserInfo.Request req, CancellationToken cancellationToken)
    {
        try
        {
            var userName = req.UserName?.Trim();
            if (string.IsNullOrEmpty(userName))
                userName = user.Username;

            if (!user.IsAdmin && !string.Equals(user.Username, userName, StringComparison.OrdinalIgnoreCase))
                return new GetUserInfo.Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            var userNameLower = userName.ToLowerInvariant();
            await using var db = Registry.DB_Master.GetDB_NoTracking();
            var target = await db.Users.Include(u => u.Role)
                .FirstOrDefaultAsync(u => u.Username != null && u.Username.ToLower() == userNameLower, cancellationToken);
            if (target == null)
                return new GetUserInfo.Response { IsSuccess = false, Message = "User not found" };

            return new GetUserInfo.Response
            {
                IsSuccess = true,
                UserId = target.Id,
                Role = target.Role?.Name,
                Privileges = target.Privileges,
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new GetUserInfo.Response { IsSuccess = false, Message = ex.Message };
        }
    }

    /// <summary>
    /// Every account with its role and settings; a user who is not an admin gets their own account
    /// alone (Blaze's account page loads it so), as Update lets them edit only themselves.
    /// </summary>
    private async Task<UserList.Response> handle_userManagement_List(UserList.Request req, CancellationToken cancellationToken)
    {
        try
        {
            long? onlyId = user.IsAdmin ? null : user.Id;
            await using var db = Registry.DB_Master.GetDB_NoTracking();
            var users = await db.Users.Include(u => u.Role).Where(u => onlyId == null || u.Id == onlyId).OrderBy(u => u.Id).ToListAsync(cancellationToken);

            return new UserList.Response
            {
                IsSuccess = true,
                Users = users.Select(u => new UserList.Response.UserDescriptor
                {
                    Id = u.Id,
                    IsEnabled = u.IsEnabled,
                    IsSuspended = u.IsSuspended,
                    Username = u.Username,
                    Name = u.Name,
                    Email = u.Email,
                    Description = u.Description,
                    AllowedIp = u.AllowedIp,
                    PushNotifications = u.PushNotifications,
                    EmailNotifications = u.EmailNotifications,
                    CreatedTimestamp = u.CreatedTimestamp,
                    LastUpdateTimestamp = u.LastUpdateTimestamp,
                    LastOnlinePing = u.LastOnlinePingTimestamp,
                    CloudAccountLinked = u.CloudUserId != null,
                    CloudAccountUsername = u.CloudUserName,
                    RoleId = u.RoleId ?? 0,
                    Role = u.Role?.Name,
                    Privileges = u.Privileges,
                    Avatar = u.Avatar,
                    AllowCreatingNewQuantumSpaces = u.AllowCreatingNewQuantumSpaces,
                    AllowLighthouseWebAPI = u.AllowLighthouseWebAPI,
                }).ToList(),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new UserList.Response { IsSuccess = false, Message = ex.Message };
        }
    }
}
