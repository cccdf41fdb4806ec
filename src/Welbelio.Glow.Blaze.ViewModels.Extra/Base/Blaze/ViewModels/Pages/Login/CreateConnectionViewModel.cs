/*
 * Backs a login page that creates or edits a saved server connection. It holds the form's text and
 * radio-button values, fills them from an existing ConnectionDescriptor through LoadFrom, and on
 * save validates them, builds a fresh descriptor and inserts or updates it in the "Connections"
 * LiteDB collection. The prev_ fields carry descriptor values the form does not show, so a save
 * writes them back unchanged. A server public key arrives either from a live handshake or from
 * imported bytes, and both paths go through setServerKey, which asks the user to confirm any
 * fingerprint that differs from the one already held.
 */
using LiteDB;

using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Blaze;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;

using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using static Welbelio.Glow.Base.Blaze.ConnectionDescriptor;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class CreateConnectionViewModel : ViewModelBase
{
    /// <summary>
    /// Set from the constructor; btn_Save_Click inserts a new document when this is false and
    /// otherwise updates the document whose Id is prev_DocumentID.
    /// </summary>
    public bool IsEdit { get; set; }
    public bool IsNew { get => !IsEdit; }

    // ///////////////////////////////////////////////////////////////////////////////
    // UI Properties
    //

    public string txt_ConnectionName { get; set; }
    public string txt_Description { get; set; }
    public string txt_HostName { get; set; }
    public string txt_Port { get; set; } = Constants.ProductPort_Lighthouse.ToString();
    public string txt_qSpace { get; set; }
    public string txt_Username { get; set; }
    public string txt_ServerKeyFingerprint { get; set; } = null;

    /// <summary>
    /// Shown in the password box in place of a stored hash; if the box still holds exactly this
    /// text at save time, the hash kept in hashedPWD is reused instead of hashing the keyword
    /// itself.
    /// </summary>
    private const string hashedPWD_keyword = "$HASHEDPWD$";
    public string txt_Password { get; set; }
    private string hashedPWD = null;

    /// <summary>
    /// Defaults for a new connection are RSA encryption and key-agent authentication.
    /// </summary>
    public bool rbtn_enc_ssl { get; set; } = false;
    public bool rbtn_enc_rsa { get; set; } = true;
    public bool rbtn_auth_pass { get; set; } = false;
    public bool rbtn_auth_key { get; set; } = true;
    public bool rbtn_auth_cloud { get; set; } = false;

    public int prev_DocumentID;
    public string server_key;
    /// <summary>
    /// Compared case-insensitively at save, so a rename that only changes letter case skips the
    /// duplicate-name check.
    /// </summary>
    private string prevName;

    /// <summary>
    /// These prev_ values are copied into the saved descriptor so editing a connection does not
    /// reset its cloud and notification data.
    /// </summary>
    public int prev_OrderIndex = 0;
    public long prev_CloudId = 0;
    public DateTime prev_LastSynced;
    public NotificationModes prev_NotificationMode;
    public bool prev_IsCloudSynced = true;

    /// <summary>
    /// Becomes the descriptor's Directory, or "/" when null, and scopes the duplicate-name check.
    /// </summary>
    private readonly string currentDirectory;

    public CreateConnectionViewModel(IBusyPage BusyPage, IChannel Channel, string currentDirectory, bool isEdit) : base(BusyPage, Channel)
    {
        IsEdit = isEdit;

        this.currentDirectory = currentDirectory;
    }

    public void LoadFrom(ConnectionDescriptor desc)
    {
        prev_DocumentID = desc.Id;
        prev_OrderIndex = desc.OrderIndex;
        prev_CloudId = desc.CloudId;
        prev_IsCloudSynced = desc.IsCloudSynced;
        prev_LastSynced = desc.LastSynced;
        prev_NotificationMode = desc.NotificationMode;
        txt_ConnectionName = prevName = desc.Name;
        txt_Description = desc.Description;
        txt_HostName = desc.Hostname;
        txt_Port = desc.Port.ToStringInvariant();
        txt_qSpace = desc.qSpace;
        txt_Username = desc.Username;
        server_key = desc.ServerPublicKey;
        // With no stored key the fingerprint stays null, so the first key fetched or imported
        // always differs from it and triggers the confirmation prompt.
        txt_ServerKeyFingerprint = string.IsNullOrWhiteSpace(server_key) ? null : Cryptography.Asymmetric.Common.GetFingerprint(server_key);
        {
            // All three auth flags are cleared before one is set, with cloud taking precedence
            // over the auth agent, and password as the fallback.
            rbtn_auth_pass = rbtn_auth_cloud = rbtn_auth_key = false;
            if (desc.UseCloudAuth)
            {
                rbtn_auth_cloud = true;
                hashedPWD = null;
                txt_Password = null;
            }
            else if (desc.UseAuthAgent)
            {
                rbtn_auth_key = true;
                hashedPWD = null;
                txt_Password = null;
            }
            else
            {
                rbtn_auth_pass = true;
                hashedPWD = desc.PasswordHash;
                // The stored hash is never shown; the box gets the keyword instead, or stays null
                // when there is no hash.
                txt_Password = desc.PasswordHash == null ? null : hashedPWD_keyword;
            }

            // Only the matching encryption flag is set to true here; the other one is not reset.
            if (desc.UseSSL)
            {
                rbtn_enc_ssl = true;
            }
            else
            {
                rbtn_enc_rsa = true;
            }
        }
    }

    //
    // Static Methods
    public static Task Update(ConnectionDescriptor desc)
    {
        // Updates only when the Id is non-zero and already present in the collection; otherwise
        // the returned task completes without writing anything.
        return Task.Run(async () =>
        {
            using (var db = DB.OpenDB())
            {
                var col = db.GetCollection<ConnectionDescriptor>("Connections");

                if (desc.Id != 0 && col.Exists(x => x.Id == desc.Id))
                {
                    // update
                    if (!col.Update(desc))
                    {
                        throw new Exception("Could not update database document");
                    }
                }
            }
        });
    }

    public static Task CreateOrUpdate(ConnectionDescriptor desc)
    {
        return Task.Run(async () =>
        {
            using (var db = DB.OpenDB())
            {
                var col = db.GetCollection<ConnectionDescriptor>("Connections");

                // An Id of 0 or an Id missing from the collection means insert; for example, a
                // descriptor with Id 0 whose insert returns 5 ends with desc.Id set to 5.
                if (desc.Id == 0 || !col.Exists(x => x.Id == desc.Id))
                {
                    // new
                    var id = col.Insert(desc);
                    if (id == 0)
                    {
                        throw new Exception("Could not add document to database");
                    }

                    desc.Id = id.AsInt32;
                }
                else
                {
                    // update
                    if (!col.Update(desc))
                    {
                        throw new Exception("Could not update database document");
                    }
                }
            }
        });
    }

    public static Task<bool> Delete(int id)
    {
        return Task.Run(async () =>
        {
            using (var db = DB.OpenDB())
            {
                var col = db.GetCollection<ConnectionDescriptor>("Connections");
                // Returns LiteDB's result, which is false when no document has this id.
                return col.Delete(id);
            }
        });
    }

    //
    // BUTTON HANDLERS

    public async Task<bool> btn_Save_Click(Func<Task>? refresher = null)
    {
        // Every exit path, including the early validation returns, reaches EndOperation in the
        // finally block.
        await StartOperation(null, "Saving connection...");

        try
        {
            if (string.IsNullOrWhiteSpace(txt_ConnectionName))
            {
                await ShowOperationError("Invalid Connection Name");
                return false;
            }

            if (string.IsNullOrWhiteSpace(txt_HostName))
            {
                await ShowOperationError("Invalid Hostname");
                return false;
            }

            // Rejects a port whose ParseToInt32(0) result is zero or less, as well as a blank one.
            if (string.IsNullOrWhiteSpace(txt_Port) || txt_Port.ParseToInt32(0) <= 0)
            {
                await ShowOperationError("Invalid Port");
                return false;
            }

            if (string.IsNullOrWhiteSpace(txt_Username))
            {
                await ShowOperationError("Invalid Username");
                return false;
            }

            // A host typed with a colon is split at the colon using RightOf and LeftOf, and the
            // part after it replaces txt_Port.
            if (txt_HostName is not null && txt_HostName.Contains(":"))
            {
                txt_Port = txt_HostName.RightOf(':');
                txt_HostName = txt_HostName.LeftOf(':');
            }

            // The Id is left at its default here; for an edit it is set from prev_DocumentID just
            // before the update.
            var desc = new ConnectionDescriptor
            {
                CloudId = prev_CloudId,
                OrderIndex = prev_OrderIndex,
                Name = txt_ConnectionName,
                Description = txt_Description,
                Hostname = txt_HostName,
                Port = txt_Port?.ParseToInt32() ?? 0,
                qSpace = txt_qSpace,
                Username = txt_Username,
                UseCloudAuth = rbtn_auth_cloud,
                UseAuthAgent = rbtn_auth_key,
                PasswordHash = rbtn_auth_pass ? ((txt_Password == hashedPWD_keyword) ? hashedPWD : API.Internal.Lighthouse.Helpers.PasswordHash(txt_Password)) : null,
                ServerPublicKey = server_key,
                UseSSL = rbtn_enc_ssl,
                Directory = this.currentDirectory ?? "/",
                NotificationChannelToken = Guid.CreateVersion7(),
                NotificationMode = prev_NotificationMode,

                LastUpdated = DateTime.UtcNow,
                LastSynced = prev_LastSynced,
                IsCloudSynced = prev_IsCloudSynced,
            };

            BusyStatusMsg = "Saving connection...";

            try
            {
                // The refresher runs before the database write; if it throws, the outer catch
                // reports "Could not save connections!" and nothing is saved.
                if (refresher is not null)
                {
                    await refresher();
                }

                try
                {
                    // save
                    await Task.Run(async () =>
                    {
                        using (var db = DB.OpenDB())
                        {
                            var col = db.GetCollection<ConnectionDescriptor>("Connections");

                            // For a new connection, a name that already exists among non-directory
                            // entries in the same directory is rejected before the insert.
                            if (IsNew)
                            {
                                // new
                                if (col.Exists(x => !x.IsDirectory && x.Directory == desc.Directory && x.Name == desc.Name))
                                {
                                    throw new Exception($"Connection with this name already exists");
                                }

                                // Unlike CreateOrUpdate, the id returned here is not written back
                                // to desc.
                                var id = col.Insert(desc);
                                if (id == 0)
                                {
                                    throw new Exception("Could not add document to database");
                                }
                            }
                            else
                            {
                                if (!string.Equals(prevName, desc.Name, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (col.Exists(x => !x.IsDirectory && x.Directory == desc.Directory && x.Name == desc.Name))
                                    {
                                        throw new Exception($"Connection with this name already exists");
                                    }
                                }

                                // Reusing the loaded document's Id makes Update replace that
                                // document rather than add a new one.
                                desc.Id = prev_DocumentID;
                                // update
                                if (!col.Update(desc))
                                {
                                    throw new Exception("Could not update database document");
                                }
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Database and duplicate-name failures show only the exception message and
                    // return false.
                    await ShowOperationError(ex.Message);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                await ShowOperationError($"Could not save connections!{Environment.NewLine}Message = {ex.Message}");
                return false;
            }
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            return false;
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task btn_Fetch_ServerKey_Click()
    {
        await StartOperation(null, "Fetching server's public key...");

        // The source is published as BusyCancellationTokenSource so the busy UI can cancel the
        // connect, and the using declaration disposes it when the method ends.
        using var CTS = BusyCancellationTokenSource = new CancellationTokenSource();

        try
        {
            if (string.IsNullOrWhiteSpace(txt_HostName))
            {
                await ShowOperationError("Invalid Hostname");
                return;
            }

            if (string.IsNullOrWhiteSpace(txt_Port) || txt_Port.ParseToInt32(0) <= 0)
            {
                await ShowOperationError("Invalid Port");
                return;
            }

            var hostname = txt_HostName;
            var port = txt_Port?.ParseToInt32(0) ?? 0;

            // The handshake always uses RSA_AES with the Lighthouse protocol name, version and
            // types, whatever encryption radio button is selected.
            var proto = new SPChannel.Protocol(API.Internal.Lighthouse.Protocol.Name, API.Internal.Lighthouse.Protocol.Version, API.Internal.Lighthouse.Protocol.Types);
            SecurityModes secmode = SecurityModes.RSA_AES;

            // connect, fetch server's public key
            using (var connection = new Client(hostname, port, proto, secmode))
            {
                // The connection is used only to read the server key, and the using block disposes
                // it right after.
                connection.IsPersistent = false;

                BusyCancellationTokenSource = CTS;
                await connection.Connect(CTS.Token);
                // The key the server presented during Connect goes through the same confirmation
                // path as an imported key.
                await setServerKey(connection.ActiveServerPublicKey);
            }
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            return;
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// A null array throws to the caller rather than showing an error; the bytes are decoded as
    /// UTF-8 text.
    /// </summary>
    public async Task ImportServerKey(byte[] data)
    {
        if (data is null)
        {
            throw new Exception("Invalid data");
        }

        await setServerKey(Encoding.UTF8.GetString(data));
    }

    private async Task setServerKey(string pubKey)
    {
        // A blank key shows an error and leaves the current key and fingerprint unchanged.
        if (string.IsNullOrWhiteSpace(pubKey))
        {
            await ShowOperationError("Could not get server's public key");
        }
        else
        {
            var fingerprint = Cryptography.Asymmetric.Common.GetFingerprint(pubKey);

            // The prompt appears only when the new fingerprint differs from the one currently
            // held; a matching key is accepted silently.
            if (txt_ServerKeyFingerprint != fingerprint)
            {
                // not match, show error
                if (!await ShowOperationOkCancel("In order to protect against man-in-the-middle attack, you must verify that this is the correct public key fingerprint!"
                                                 + Environment.NewLine
                                                 + "You can either ask your admin, or get the fingerprint by running (in the lighthouse server) the command : "
                                                 + Environment.NewLine
                                                 + $"          lighthouse-cli print_fingerprint          "
                                                 + Environment.NewLine
                                                 + Environment.NewLine
                                                 + $"The fingerprint should be : {fingerprint}"
                                                 + Environment.NewLine
                                                 + Environment.NewLine
                                                 + "Is this the correct fingerprint?",
                                                Welbelio.OperationIcons.Warning, "No!", "Yes", false))
                {
                    // When the dialog returns false, the fetched key is discarded and the previous
                    // key stays in place.
                    await ShowOperationCancelled("Incorrect fingerprint, Please inform your IT/Administrator!");
                    return;
                }
            }

            // Key and fingerprint are updated together, only in memory; they reach the database on
            // the next save through server_key.
            server_key = pubKey;
            txt_ServerKeyFingerprint = fingerprint;
        }
    }
}
