/*
 * View model for an admin page that creates a user account. LoadAsync fetches the role list over
 * the channel, wraps each role in RoleMV and preselects the role named "User". btn_Save_Click
 * checks the form fields and builds a Create request carrying either a password hash or a decoded
 * SSH public key. It sends the request and reports the outcome through the base class's operation
 * helpers. LoadAsync should run first; otherwise Role stays null and the request carries RoleId 0.
 */
using System.ComponentModel;

using System.Linq;

using System.Threading.Tasks;

using System.Collections.Generic;
using System;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement;
using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Cryptography;
using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddViewModel : ViewModelBase
{
    #region Role list

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class RoleMV
    {
        public required ListRoles.Response.RoleInfo Model { get; set; }

        /// <summary>
        /// Falls back to 0 when Model is null, so this getter yields 0 rather than null.
        /// </summary>
        public long? Id => Model?.Id ?? 0;

        public string? Name => Model?.Name;

        public override string? ToString() => Model?.Name;
    }



    // Holds a collection of all available roles from the ListRoles operation
    public List<RoleMV> AvailableRoles { get; set; } = [];
    /// <summary>
    /// True only when a role is selected and its Id is 2; with no selection it is false.
    /// </summary>
    public bool IsUserRole => Role is RoleMV v && v.Id == 2;

    #endregion

    #region Roles selection

    public RoleMV? Role { get; set; }

    #endregion

    #region Allowed IP

    public string? AllowedIP { get; set; } = "*";
    #endregion

    #region Success login options

    /// <summary>
    /// `new()` for a bool is false, so both options start switched off.
    /// </summary>
    public bool AllowCreatingNewQuantumSpaces { get; set; } = new();
    public bool AllowLighthouseWebAPI { get; set; } = new();
    #endregion

    #region Password

    public string? UserName { get; set; }
    public string? Name { get; set; }
    public string? Email { get; set; }
    public string? Description { get; set; }
    public string? SSHKey { get; set; }
    public string? Password1 { get; set; }
    public string? Password2 { get; set; }
    #endregion




    public AddViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {

    }

    public async Task LoadAsync()
    {
        ListRoles.Response availableRolesResponse = await Channel.SendSystemRequestAsync<ListRoles.Response>(new ListRoles.Request());
        // Covers a null response, a failed response and a missing role map. The server message, if
        // any, is appended in parentheses, and the existing list and selection are left unchanged.
        if (availableRolesResponse?.IsSuccess != true || availableRolesResponse.Roles is null)
        {
            await ShowOperationError($"Could not get available roles!{Environment.NewLine}{availableRolesResponse?.Message?.WrapWithParenthesis()}");
            return;
        }

        // Roles exposes Values, so the list order is the map's enumeration order, not a sorted
        // one.
        ListRoles.Response.RoleInfo[] availableRoles = availableRolesResponse.Roles.Values.ToArray();
        // Clearing before refilling keeps repeated loads from duplicating entries.
        AvailableRoles.Clear();
        foreach (ListRoles.Response.RoleInfo r in availableRoles)
        {
            AvailableRoles.Add(new RoleMV() { Model = r });
        }
        // Exact, case-sensitive match on "User"; if no role has that name, Role becomes null.
        Role = AvailableRoles.FirstOrDefault(r => r.Name == "User");
    }

    public async Task<bool> btn_Save_Click(int authMethod)
    {
        bool result = false;

        // Every validation failure throws and lands in the catch below, which shows ex.Message.
        // The finally block pairs EndOperation with StartOperation on every path, including
        // failures.
        try
        {
            await StartOperation("ADDING USER");

            if (string.IsNullOrWhiteSpace(UserName))
            {
                throw new Exception("Invalid Key name");
            }

            Create.Request request = new()
            {
                UserName = UserName,
                Name = Name,
                Email = Email,
                Description = Description,
                RoleId = Role?.Model?.Id ?? 0,
                AllowedIP = AllowedIP,
                AllowCreatingNewQuantumSpaces = AllowCreatingNewQuantumSpaces,
                AllowLighthouseWebAPI = AllowLighthouseWebAPI,
            };

            // 0 selects password authentication; any other value selects SSH key authentication.
            if (authMethod == 0)
            {
                request.AuthenticationMode = Create.Request.AuthenticationModes.Password;
                // Both entries are trimmed before comparison, so surrounding whitespace does not
                // cause a mismatch.
                string? password1 = Password1?.TrimOrNull();
                string? password2 = Password2?.TrimOrNull();
                if (string.IsNullOrEmpty(password1))
                {
                    throw new Exception("No password specified");
                }

                if (password1 != password2)
                {
                    throw new Exception("Passwords do not match");
                }

                // The helper's explanation becomes the error message shown to the admin.
                if (!API.Internal.Lighthouse.Helpers.CheckPasswordStrength(password1, out string? passwordCheckResult))
                {
                    throw new Exception(passwordCheckResult);
                }

                // Only the hash is placed in the request; the plain password is not sent.
                request.PasswordHash = API.Internal.Lighthouse.Helpers.PasswordHash(password1);
            }
            else
            {
                request.AuthenticationMode = Create.Request.AuthenticationModes.SSHKey;
                string? sshKey = SSHKey?.TrimOrNull();
                string? comment = null;
                if (string.IsNullOrEmpty(sshKey))
                {
                    throw new Exception("No ssh key specified");
                }

                // Returns the decoded key and fills comment from the key text; a blank result
                // means parsing failed.
                string? decodedSshKey = SshKey.DecodeSshPublicKey(sshKey, out comment);
                if (string.IsNullOrWhiteSpace(decodedSshKey))
                {
                    throw new Exception("Could not parse ssh key.");
                }
                request.SSHKey = decodedSshKey;
                request.SSHKeyComment = comment;
            }


            Create.Response response = await Channel.SendSystemRequestAsync<Create.Response>(request);
            // A null response and an unsuccessful one are treated alike, and the server message is
            // appended when present.
            if (response is null || !response.IsSuccess)
            {
                throw new Exception($"Could not add user{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");
            }

            await ShowOperationSuccess($"User has been added successfully!");



            // Reached only after the server accepted the request and success was shown.
            result = true;
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex.Message);
            result = false;
        }
        finally
        {
            await EndOperation();
        }

        return result;
    }
}
