/*
 * Backs an admin page that reads and edits several groups of server settings over a channel. Six
 * get-only settings objects are created once and filled in place by private loaders. Each loader
 * sends one Get request through Channel.SendSystemRequestAsync and copies the response fields.
 * LoadAsync starts all loaders at once, then awaits them one by one while updating the busy
 * message. Each Save method runs a confirm, send and report sequence between StartOperation and
 * EndOperation, building its Update request from the matching settings object, so a save before
 * LoadAsync sends whatever those objects hold by default.
 */
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys;
using Welbelio.SPChannel;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Manage;

/// <summary>
/// The attribute hides the class from editor member lists; every nested settings class below
/// carries the same attribute.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    public const string msgBoxTitle = "MANAGE";

    #region Configurations
    /// <summary>
    /// Each settings object is created once and never replaced. Loaders and the UI change its
    /// properties in place, so anything bound to these instances keeps seeing current values.
    /// </summary>
    public SecurityConfigs Security { get; } = new();
    public WebUIConfigs WebUI { get; } = new();
    public MaLiConfigs MaLi { get; } = new();
    public GeneralConfigs General { get; } = new();
    public EmailConfigs Email { get; } = new();
    public BlockedEntityAuthKeysConfigs BlockedEntityAuthKeys { get; } = new();
    #endregion

    /// <summary>
    /// Both dependencies go straight to the base class; the Channel, BusyPage and operation helpers
    /// used below come from there.
    /// </summary>
    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }

    /// <summary>
    /// Gives no confirmation and catches nothing: the first failure from any loader reaches the
    /// caller.
    /// </summary>
    public async Task LoadAsync()
    {
        // All six requests are started here, before any await, so they are in flight together. The
        // awaits below only decide the order in which results are observed and status text is
        // shown.
        var t_Security = loadConfigs_Security();
        var t_Webui = loadConfigs_WebUI();
        var t_general = loadConfigs_General();
        var t_email = loadConfigs_Email();
        var t_BlockedEntityAuthKeys = loadConfigs_BlockedEntityAuthKeys();
        var t_MaLi = loadConfigs_MaLi();

        // Each message is set just before its task is awaited, so it names the group being waited
        // on, though that task may already be finished. Because of this fixed order, if Email and
        // MaLi both fail, the Email exception is the one thrown, and tasks after the failing one
        // are not awaited by this method.
        BusyPage.BusyStatusMsg = "Loading Security configurations...";
        await t_Security;
        BusyPage.BusyStatusMsg = "Loading Web UI configurations...";
        await t_Webui;
        BusyPage.BusyStatusMsg = "Loading Email configurations...";
        await t_email;
        BusyPage.BusyStatusMsg = "Loading General configurations...";
        await t_general;
        BusyPage.BusyStatusMsg = "Loading Blocked Entity AuthKeys configurations...";
        await t_BlockedEntityAuthKeys;
        BusyPage.BusyStatusMsg = "Loading MaLi configurations...";
        await t_MaLi;
    }

    async Task loadConfigs_MaLi()
    {
        // The values are copied as nullable floats, so a null from the server stays null here and
        // the UI_ properties of MaLiConfigs show their fallbacks instead.
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Get.Request());

        // A null response and a failed one are treated alike. When response is null, the ?. chain
        // yields null and string concatenation adds nothing, so the message is just the fixed
        // prefix. Otherwise the server message is appended in wrapped form.
        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load MaLi configurations. " + response?.Message.WrapWithParenthesis());

        MaLi.MaLi_AnomalyDetector_CPU_Threshold = response.MaLi_AnomalyDetector_CPU_Threshold;
        MaLi.MaLi_AnomalyDetector_CPU_Sensitivity = response.MaLi_AnomalyDetector_CPU_Sensitivity;
        MaLi.MaLi_AnomalyDetector_Memory_Threshold = response.MaLi_AnomalyDetector_Memory_Threshold;
        MaLi.MaLi_AnomalyDetector_Memory_Sensitivity = response.MaLi_AnomalyDetector_Memory_Sensitivity;
    }

    async Task loadConfigs_Security()
    {
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Request());

        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load security configurations. " + response?.Message.WrapWithParenthesis());

        Security.AcceptOnlyLocalhostPrism = response.AcceptOnlyLocalhostPrism;
    }

    async Task loadConfigs_WebUI()
    {
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Get.Request());

        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load Web UI configurations. " + response?.Message.WrapWithParenthesis());

        WebUI.IsEnabled = response.IsEnabled;
        // Port and IP lists arrive as collections and are flattened into one comma separated
        // string for editing; ports 80 and 8080 become "80, 8080", which Save_WebUI splits back. A
        // null list stays null rather than becoming an empty string.
        WebUI.HttpPorts = (response.HttpPort is null) ? null : string.Join(", ", response.HttpPort);
        WebUI.HttpsPorts = (response.HttpsPort is null) ? null : string.Join(", ", response.HttpsPort);
        WebUI.AllowedIPs = (response.AllowedIPs is null) ? null : string.Join(", ", response.AllowedIPs);
        WebUI.RedirectToHTTPS = response.RedirectToHTTPS;
        WebUI.SystemCertificateName = response.SystemCertificateName;
        // AvailableCertificates is only read from the server; Save_WebUI does not send it back.
        WebUI.AvailableCertificates = response.AvailableCertificates;
    }

    async Task loadConfigs_Email()
    {
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Get.Request());

        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load Email configurations. " + response?.Message.WrapWithParenthesis());

        Email.Sender_Email = response.Sender_Email;
        Email.Sendgrid_ApiKey = response.Sendgrid_ApiKey;
        Email.Email_SMTP_Host = response.Email_SMTP_Host;
        // The SMTP port is held as text and copied unchanged, unlike the numeric Web UI ports.
        Email.Email_SMTP_Port = response.Email_SMTP_Port;
        Email.Email_SMTP_Username = response.Email_SMTP_Username;
        Email.Email_SMTP_Password = response.Email_SMTP_Password;
    }

    async Task loadConfigs_General()
    {
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.General.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.General.Get.Request());

        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load General configurations. " + response?.Message.WrapWithParenthesis());

        // All six fields are loaded, but Save_General sends only the name and description, so the
        // four engine fields are not part of any update request in this class.
        General.LighthouseName = response.LighthouseName;
        General.LighthouseDescription = response.LighthouseDescription;
        General.Main_DBEngine = response.Main_DBEngine;
        General.AppData_DBEngine = response.AppData_DBEngine;
        General.Logging_DBEngine = response.Logging_DBEngine;
        General.Metrics_DBEngine = response.Metrics_DBEngine;
    }

    async Task loadConfigs_BlockedEntityAuthKeys()
    {
        var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Get.Response>(new API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Get.Request());

        if (response is null || !response.IsSuccess)
            throw new Exception("Could not load Blocked Entity AuthKeys configurations. " + response?.Message.WrapWithParenthesis());

        // Clearing first keeps a reload from appending to the previous entries. Keys is readonly,
        // so the same list instance is emptied and refilled, and anything bound to it stays
        // attached.
        BlockedEntityAuthKeys.Keys.Clear();
        BlockedEntityAuthKeys.Keys.AddFromSource<API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.BlockAuthKeyInfo>(response.BlockedKeys);
    }


    public async Task Save_Security()
    {
        // StartOperation opens the operation, and the finally below always closes it. That
        // includes the case where the user cancels at the prompt and the method returns early.
        await StartOperation("SAVE CHANGES");
        try
        {
            // The inner try turns any failure, from the send or from the response check, into an
            // error display, so the Save methods do not throw to their caller, unlike LoadAsync.
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Update.Request()
                {
                    AcceptOnlyLocalhostPrism = Security.AcceptOnlyLocalhostPrism,
                };

                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                // The restart note appears only after Security and Web UI saves; the other saves
                // report plain success.
                await ShowOperationSuccess("Changes saved successfully!" + Environment.NewLine + "Lighthouse restart is required for changes to take effect.");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    public async Task Save_BlockedEntityAuthKeys()
    {
        await StartOperation("SAVE CHANGES");
        try
        {
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                // The request takes the Keys list itself rather than a copy, so whatever the UI
                // has added or removed is what gets sent.
                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Update.Request()
                {
                    BlockedKeys = BlockedEntityAuthKeys.Keys,
                };

                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Changes saved successfully!" + Environment.NewLine);
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }



    public async Task Save_WebUI()
    {
        await StartOperation("SAVE CHANGES");
        try
        {
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                // Ports go back from text to lists. The string is split on commas, with spaces
                // trimmed and empty entries removed, and each piece is parsed with ParseToInt32.
                // Results equal to the default value are dropped, then GetUnique and ToList run.
                // For example, "80, 8080, , 80" splits to 80, 8080 and 80 before those last steps.
                // A null string gives a null list.
                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Update.Request()
                {
                    IsEnabled = WebUI.IsEnabled,

                    HttpPort = WebUI.HttpPorts?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)?.Select(s => s.Trim().ParseToInt32()).Where(p => p != default)?.GetUnique()?.ToList(),
                    HttpsPort = WebUI.HttpsPorts?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)?.Select(s => s.Trim().ParseToInt32()).Where(p => p != default)?.GetUnique()?.ToList(),
                    AllowedIPs = WebUI.AllowedIPs != "*" ? WebUI.AllowedIPs?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)?.Select(s => s.TrimOrNull())?.WhereNotNull()?.ToHashSetOrNull() : null,
                    RedirectToHTTPS = WebUI.RedirectToHTTPS,

                    SystemCertificateName = WebUI.SystemCertificateName,
                };

                // In the request above, AllowedIPs of exactly "*" is sent as null, the same as a
                // null string. Any other text is split on commas and trimmed, blank entries are
                // skipped, and the rest go through ToHashSetOrNull. The "*" check is an exact
                // string comparison, so " *" takes the split path.
                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Changes saved successfully!" + Environment.NewLine + "Lighthouse restart is required for changes to take effect.");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    public async Task Save_MaLi()
    {
        await StartOperation("SAVE CHANGES");
        try
        {
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                // The nullable fields are sent, not the UI_ properties. A value the server sent as
                // null and the user never touched therefore goes back as null, not as its
                // displayed fallback.
                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Update.Request()
                {
                    MaLi_AnomalyDetector_CPU_Threshold = MaLi.MaLi_AnomalyDetector_CPU_Threshold,
                    MaLi_AnomalyDetector_CPU_Sensitivity = MaLi.MaLi_AnomalyDetector_CPU_Sensitivity,

                    MaLi_AnomalyDetector_Memory_Threshold = MaLi.MaLi_AnomalyDetector_Memory_Threshold,
                    MaLi_AnomalyDetector_Memory_Sensitivity = MaLi.MaLi_AnomalyDetector_Memory_Sensitivity,
                };

                // Only the status text changes here; the operation opened by StartOperation stays
                // open until the finally block.
                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Changes saved successfully!");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    public async Task Save_Email()
    {
        await StartOperation("SAVE CHANGES");
        try
        {
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                // All six email fields are sent exactly as last loaded or edited, with no trimming
                // or validation in this method.
                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Update.Request()
                {
                    Sender_Email = Email.Sender_Email,
                    Sendgrid_ApiKey = Email.Sendgrid_ApiKey,
                    Email_SMTP_Host = Email.Email_SMTP_Host,
                    Email_SMTP_Port = Email.Email_SMTP_Port,
                    Email_SMTP_Username = Email.Email_SMTP_Username,
                    Email_SMTP_Password = Email.Email_SMTP_Password,
                };

                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Changes saved successfully!");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    public async Task Save_General()
    {
        await StartOperation("SAVE CHANGES");
        try
        {
            try
            {
                if (!await ShowOperationOkCancel("Are you sure you want save changes?", Welbelio.OperationIcons.Question))
                    return;

                // Only these two fields form the update, matching the note at loadConfigs_General.
                var request = new API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update.Request()
                {
                    LighthouseName = General.LighthouseName,
                    LighthouseDescription = General.LighthouseDescription,
                };

                BusyStatusMsg = "Saving changes ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update.Response>(request);
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not save changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Changes saved successfully!");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    public async Task btn_Actions_CompactMemory_Click()
    {
        // Unlike the Save methods, this action has no confirmation step, so the request goes out
        // as soon as the operation starts.
        await StartOperation("REQUEST MEMORY COMPACTION");
        try
        {
            try
            {
                var request = new API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory.Request();
                BusyStatusMsg = "Compacting memory ..";
                var response = await Channel.SendSystemRequestAsync<API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory.Response>(request);
                // Failure handling matches the saves, with the same null-response behaviour for
                // the message.
                if (response is null || !response.IsSuccess)
                    throw new Exception("Could not send request" + Environment.NewLine + response?.Message.WrapWithParenthesis());

                await ShowOperationSuccess("Request send successfully!");
            }
            catch (Exception ex) { await ShowOperationError(ex.Message); }
        }
        finally { await EndOperation(); }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SecurityConfigs
    {
        /// <summary>
        /// Filled by loadConfigs_Security and read back by Save_Security.
        /// </summary>
        public bool AcceptOnlyLocalhostPrism { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class WebUIConfigs
    {
        public bool IsEnabled { get; set; }
        public string SystemCertificateName { get; set; }
        /// <summary>
        /// Holds the comma separated text form of the port list; loadConfigs_WebUI builds it and
        /// Save_WebUI parses it.
        /// </summary>
        public string HttpPorts { get; set; }
        public string HttpsPorts { get; set; }
        /// <summary>
        /// A value of exactly "*" is sent as null on save.
        /// </summary>
        public string AllowedIPs { get; set; }
        public bool RedirectToHTTPS { get; set; }
        /// <summary>
        /// Filled on load only; no save path reads it.
        /// </summary>
        public List<string> AvailableCertificates { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MaLiConfigs
    {
        /// <summary>
        /// These are nullable so that a missing server value survives the round trip; the UI_
        /// properties below supply display fallbacks.
        /// </summary>
        public float? MaLi_AnomalyDetector_CPU_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_CPU_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_Memory_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_Memory_Sensitivity { get; set; }

        /// <summary>
        /// This is the fallback for both threshold properties, so null reads as 0.5.
        /// valueOrdefault2 on the next line serves both sensitivity properties and reads null as
        /// 43.
        /// </summary>
        float valueOrdefault(float? value) => value ?? 0.5f;
        float valueOrdefault2(float? value) => value ?? 43f;

        /// <summary>
        /// The getter returns the stored value or the fallback: null reads as 0.5 and 0.8 reads as
        /// 0.8. The setter always stores a non-null number, so after any set the nullable property
        /// and the saved request carry it. Reading alone never writes the fallback back.
        /// </summary>
        public float UI_MaLi_AnomalyDetector_CPU_Threshold
        {
            get => valueOrdefault(MaLi_AnomalyDetector_CPU_Threshold);
            set => MaLi_AnomalyDetector_CPU_Threshold = value;
        }

        /// <summary>
        /// Same shape as the threshold property, but it uses the 43 fallback.
        /// </summary>
        public float UI_MaLi_AnomalyDetector_CPU_Sensitivity
        {
            get => valueOrdefault2(MaLi_AnomalyDetector_CPU_Sensitivity);
            set => MaLi_AnomalyDetector_CPU_Sensitivity = value;
        }

        /// <summary>
        /// Memory threshold mirrors the CPU threshold, including the 0.5 fallback.
        /// </summary>
        public float UI_MaLi_AnomalyDetector_Memory_Threshold
        {
            get => valueOrdefault(MaLi_AnomalyDetector_Memory_Threshold);
            set => MaLi_AnomalyDetector_Memory_Threshold = value;
        }

        /// <summary>
        /// Memory sensitivity mirrors the CPU sensitivity, including the 43 fallback.
        /// </summary>
        public float UI_MaLi_AnomalyDetector_Memory_Sensitivity
        {
            get => valueOrdefault2(MaLi_AnomalyDetector_Memory_Sensitivity);
            set => MaLi_AnomalyDetector_Memory_Sensitivity = value;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class GeneralConfigs
    {
        public string LighthouseName { get; set; }
        public string LighthouseDescription { get; set; }
        /// <summary>
        /// The four engine fields are filled by loadConfigs_General and are not read by any save
        /// here.
        /// </summary>
        public string Main_DBEngine { get; set; }
        public string AppData_DBEngine { get; set; }
        public string Logging_DBEngine { get; set; }
        public string Metrics_DBEngine { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EmailConfigs
    {
        public string Sender_Email { get; set; }
        public string Sendgrid_ApiKey { get; set; }
        public string Email_SMTP_Host { get; set; }
        /// <summary>
        /// The port is kept as a string end to end, both from the Get response and into the Update
        /// request.
        /// </summary>
        public string Email_SMTP_Port { get; set; }
        public string Email_SMTP_Username { get; set; }
        public string Email_SMTP_Password { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class BlockedEntityAuthKeysConfigs
    {
        /// <summary>
        /// This is a readonly field, so the list is never replaced; it is only cleared and refilled
        /// by loadConfigs_BlockedEntityAuthKeys. Save_BlockedEntityAuthKeys sends this same
        /// instance.
        /// </summary>
        public readonly List<BlockAuthKeyInfo> Keys = new();
    }
}
