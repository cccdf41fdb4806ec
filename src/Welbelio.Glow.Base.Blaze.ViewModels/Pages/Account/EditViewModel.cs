using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using UserManagement_List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;
using Update = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Update;
using UnlinkCloudAccount = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.UnlinkCloudAccount;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account;

/// <summary>
/// The signed-in user editing their own account: their fields, an optional new password and
/// unlinking their cloud account. The role is shown, not changed (the Lighthouse ignores a role
/// sent for oneself).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EditViewModel : ViewModelBase
{
    /// <summary>The Lighthouse keeps the stored password when it receives this value.</summary>
    public const string PreservePasswordHash = "----preserve-password----";

    public readonly long UserId;

    public string? RoleName { get; set; }
    long roleId;

    public string? UserName { get; set; }
    public string? Name { get; set; }
    public string? Email { get; set; }
    public string? Description { get; set; }
    public string? AllowedIP { get; set; }
    public bool PushNotifications { get; set; }
    public bool EmailNotifications { get; set; }
    public bool AllowCreatingNewQuantumSpaces { get; set; }
    public bool AllowLighthouseWebAPI { get; set; }
    public bool CloudAccountLinked { get; set; }
    public string? CloudAccountUsername { get; set; }
    byte[]? avatar;

    public bool RequestedPasswordReset { get; set; }
    public string? Password1 { get; set; }
    public string? Password2 { get; set; }

    public EditViewModel(IBusyPage BusyPage, IChannel Channel, long UserId) : base(BusyPage, Channel)
    {
        this.UserId = UserId;
    }

    public async Task Load()
    {
        var rsp = await Channel.SendSystemRequestAsync<UserManagement_List.Response>(new UserManagement_List.Request());
        if (rsp is null || rsp.IsSuccess == false)
            throw new Exception("Could not get Users" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());
        var user = rsp.Users?.FirstOrDefault(u => u.Id == UserId) ?? throw new Exception("User not found!");

        UserName = user.Username;
        Name = user.Name;
        Email = user.Email;
        Description = user.Description;
        AllowedIP = user.AllowedIp;
        PushNotifications = user.PushNotifications;
        EmailNotifications = user.EmailNotifications;
        AllowCreatingNewQuantumSpaces = user.AllowCreatingNewQuantumSpaces;
        AllowLighthouseWebAPI = user.AllowLighthouseWebAPI;
        CloudAccountLinked = user.CloudAccountLinked;
        CloudAccountUsername = user.CloudAccountUsername;
        avatar = user.Avatar;
        RoleName = user.Role;
        roleId = user.RoleId;
    }

    /// <summary>
    /// Sends the changes; the password is replaced only when a reset was requested. True when the
    /// server confirms, otherwise the error is shown and false returned.
    /// </summary>
    public async Task<bool> btn_Save_Click()
    {
        try
        {
            await StartOperation("SAVING ACCOUNT");

            string passwordHash = PreservePasswordHash;
            if (RequestedPasswordReset)
            {
                string? password1 = Password1?.TrimOrNull();
                string? password2 = Password2?.TrimOrNull();
                if (string.IsNullOrEmpty(password1))
                    throw new Exception("No password specified");
                if (password1 != password2)
                    throw new Exception("Passwords do not match");
                if (!API.Internal.Lighthouse.Helpers.CheckPasswordStrength(password1, out string? passwordCheckResult))
                    throw new Exception(passwordCheckResult);
                passwordHash = API.Internal.Lighthouse.Helpers.PasswordHash(password1);
            }

            var rsp = await Channel.SendSystemRequestAsync<Update.Response>(new Update.Request()
            {
                // No id: the Lighthouse edits the signed-in user.
                Username = UserName,
                Name = Name,
                Email = Email,
                Description = Description,
                AllowedIp = AllowedIP,
                PushNotifications = PushNotifications,
                EmailNotifications = EmailNotifications,
                RoleId = roleId,
                Avatar = avatar,
                NewPasswordHash = passwordHash,
                AllowCreatingNewQuantumSpaces = AllowCreatingNewQuantumSpaces,
                AllowLighthouseWebAPI = AllowLighthouseWebAPI,
            });
            if (rsp is null || !rsp.IsSuccess)
                throw new Exception("Could not save account" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());

            await ShowOperationSuccess("Account has been saved successfully!");
            return true;
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task btn_Unlink_Click()
    {
        try
        {
            await StartOperation("UNLINKING CLOUD ACCOUNT");
            var rsp = await Channel.SendSystemRequestAsync<UnlinkCloudAccount.Response>(new UnlinkCloudAccount.Request() { UserId = UserId });
            if (rsp is null || !rsp.IsSuccess)
                throw new Exception("Could not unlink cloud account" + Environment.NewLine + rsp?.Message?.WrapWithParenthesis());
            CloudAccountLinked = false;
            CloudAccountUsername = null;
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }
}
