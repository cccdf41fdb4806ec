/*
 * Takes incident reports through Handle, which turns any thrown exception into a failed Response
 * carrying the exception message instead of letting it escape. The static constructor builds one
 * shared REST client and an unbounded channel, then starts IncidentPushWorker, which waits 15
 * seconds and then hands each queued incident with its space info to PushIncident one at a time.
 * PushIncident picks the target users from the incident flags and then starts up to three jobs
 * side by side: live messages to connected users, a notification request for their devices, and
 * email through SMTP or SendGrid. It waits for all three jobs and then disposes the database
 * context it opened. The filterPassed overloads compare optional filter values with entity fields.
 */
using System.Threading.Channels;
using System.Web;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemEvents;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Client.REST;
using SendGrid;
using SendGrid.Helpers.Mail;
using NotificationActions = Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Actions;
using NotificationRequest = Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Messages.SendIncidentNotification.Request;
using NotificationResponse = Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Messages.SendIncidentNotification.Response;
using Request = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Response;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers;

public static partial class IncidentReport
{
    #region Constructor

    static IncidentReport()
    {
        // Every SendIncidentNotification call made by PushIncident goes through this one shared
        // client.
        GlowClient = GlowRestClient.FromBaseUri("https://services.glow.example");

        // Writes to an unbounded channel never wait for room. The worker is started without being
        // awaited, so it runs for the life of the process.
        IncidentPusher = Channel.CreateUnbounded<incidentPushReq>();
        _ = Task.Run(IncidentPushWorker);
    }
    #endregion
    
    #region Message Handler

    /// <summary>
    /// Assigned only in the static constructor, before any handler runs.
    /// </summary>
    private static readonly GlowRestClient GlowClient;
    private static Channel<incidentPushReq> IncidentPusher;
    /// <summary>
    /// Awaits ReportIncident with only the request, so each optional id stays null. A normal return
    /// gives IsSuccess true. Any exception gives IsSuccess false with ex.Message, so callers never
    /// see a throw from here.
    /// </summary>
    public static async Task<Response> Handle(SDK.Fiber.IFiber fiber, Request req,CancellationToken cancellationToken)
    {
        try
        {
            await ReportIncident(req);
            return new Response()
            {
                IsSuccess = true
            };
        }
        catch(Exception ex)
        {
            return new Response()
            {
                IsSuccess = false,
                Message = ex.Message,
            };
        }
    }
    #endregion
    #region Drivers
    
    public static partial Task ReportIncident(Request req, long?  AlertId=null,long? AppJobQueueId = null,Guid? AppJobId=null,long? AppFSMBucketId = null,Guid? AppFSMMachineId = null);

    /// <summary>
    /// With a filter set, returns true only when value does not contain it. A null value gives
    /// false from the null-coalesce, which negates to true. With a blank or null filter every value
    /// passes. Example: filter "db", value "dbMain" gives false.
    /// </summary>
    private static bool filterPassed(string filter, string value)
    {
        if(!string.IsNullOrWhiteSpace(filter))
            return !(value?.Contains(filter, false) ?? false);

        return true;
    }
    /// <summary>
    /// With a filter set, returns true only when value differs from it, and a null value counts as
    /// different. With no filter, returns true.
    /// </summary>
    private static bool filterPassed(long? filter, long? value)
    {
        if(filter.HasValue)
            return value != filter;

        return true;
    }
    /// <summary>
    /// Same rule as the long overload: once a filter is set, any value other than it passes, null
    /// included.
    /// </summary>
    private static bool filterPassed(IncidentTypes? filter, IncidentTypes? value)
    {
        if(filter.HasValue)
            return value != filter;
        return true;
    }
    /// <summary>
    /// Same rule again, for entity types.
    /// </summary>
    private static bool filterPassed(EntityTypes? filter, EntityTypes? value)
    {
        if(filter.HasValue)
            return value != filter;
        return true;
    }

    static async Task IncidentPushWorker()
    {
        // Items written during this first 15 seconds stay in the unbounded channel and are read
        // afterwards in order.
        await Task.Delay(15_000);
        var reader = IncidentPusher.Reader;
        // Program.IsRunning is checked only between items. ReadAsync is given no token, so the
        // loop waits as long as the channel stays empty.
        while (Program.IsRunning)
        {
            try
            {
                var req = await reader.ReadAsync();
                await PushIncident(req);
            }catch(Exception ex)
            {
                // A failed push is reported, and after a one-second pause the loop reads the next
                // item. The failed item is not retried.
                ex.Assert("Error while pushing incident");
                await Task.Delay(1_000);
            }
        }
    }
    /// <summary>
    /// Pairs an incident with the space info handed over with it. spaceInfo may be null, which is
    /// why every later use goes through ?. or ??.
    /// </summary>
    private sealed record incidentPushReq(Incident Incident, QuantumSpaceInfo spaceInfo);
    static async Task PushIncident(incidentPushReq req)
    {
        Incident? incident = req.Incident;

        // A fresh context for each push. The finally at the end disposes it, including on the
        // early return when no targets are found.
        dbMasterSchemaContext db = Registry.DB_Master.GetDB();

try{

        bool allowUsers = incident.IncidentFlags.HasFlag(Glow.SDK.IncidentFlags.AllowUsers);
        bool allowQSpace = incident.IncidentFlags.HasFlag(Glow.SDK.IncidentFlags.AllowQSpace);
        bool nonBroadcast = incident.IncidentFlags.HasFlag(Glow.SDK.IncidentFlags.NonBroadcast);
        Glow.SDK.IncidentFlags incidentFlags = incident.IncidentFlags;
        // A missing space id becomes 0. The same 0 is sent as qSpaceId in the live message and as
        // "qid" in the notification data.
        long reqTargetQuantumSpaceId = incident.QuantumSpaceId ?? 0;
        var incidentType = incident.IncidentType;
        var spaceInfo = req.spaceInfo;

        // Branches are checked in order. NonBroadcast with a UserId targets only that user.
        // NonBroadcast without a UserId falls through to the AllowQSpace and AllowUsers checks.
        // The HashSet removes duplicates: managers {1}, owner 5 and space users {5,7} give targets
        // {1,5,7}.
        HashSet<long> targets = new();
        if (nonBroadcast && incident.UserId.HasValue)
            targets.Add(incident.UserId.Value);
        else if (allowQSpace)
        {
            // No space row with this id, including id 0, gives null. The targets are then only the
            // users whose role has ManageAlerts.
            var spaceData = await db.QuantumSpaces.Where(e => e.Id == reqTargetQuantumSpaceId).Select(e => new { Owner = e.OwnerId, AllowedUsers = e.Users.Select(u=> u.UserId).ToList() }).FirstOrDefaultAsync();
            targets.AddFromSource(await db.Users.Where(u => u.Role.Privileges.HasFlag(UserPrivileges.ManageAlerts)).Select(u => u.Id).ToListAsync());
            if (spaceData != null)
            {
                if (spaceData.Owner.HasValue)
                    targets.Add(spaceData.Owner.Value);
                if (spaceData.AllowedUsers != null)
                    targets.AddFromSource(spaceData.AllowedUsers);
            }
        }
        else if (allowUsers)
        {
            targets.AddFromSource(await db.Users.Where(u => u.Role.Privileges.HasFlag(UserPrivileges.ManageAlerts)).Select(u => u.Id).ToListAsync());
        }

        // Nothing is sent and no config is read when no user qualifies.
        if (targets.Count == 0)
            return;

        Task pushTask = Task.CompletedTask;
        {
            // One message instance is built here and the same instance is sent to every connected
            // target.
            var eventMsg = new HadIncident()
            {
                IncidentId = incident.Id,
                qSpaceId = reqTargetQuantumSpaceId,
                qSpaceName = spaceInfo?.Name,
                IncidentType = incident.IncidentType,
                Category = incident.Category,
                Title = incident.Title,
                Description = incident.Description,
            };
            if(targets.Count > 0)
            {
                // Push it via push to clients (if online)
                pushTask = targets.AsyncConsumption(16, async uid =>
                {
                    try
                    {
                        // Targets with no entry in Connections are skipped. The empty catch keeps
                        // one failed send from stopping delivery to the rest.
                        var connectionInfo = Registry.SPChannelServer.Connections.TryGetOrDefault(uid);
                        if (connectionInfo != null)
                        {
                            await connectionInfo.MainChannel.SendMessageAsync(eventMsg);
                        }
                    }
                    catch
                    {
                    }
                }, true);
            }
        }

        Task notificationTask = Task.CompletedTask;
        {
            // A device is kept only if it is enabled, has incident notifications on, and has a
            // minimum level at or below the incident type's integer value. It also needs a cloud
            // user id on its user or a Firebase token. Example: incident type 3 keeps a device
            // with minimum level 2 and drops one with level 4.
            var ndevices = await db.UserDevices
                .Where(d => targets.Contains(d.UserId)
                            && d.IsEnabled
                            && d.NotificationsEnabled.HasFlag(Welbelio.Glow.API.Internal.DeviceNotificationTypes.Incidents)
                            && (int)incidentType >= (int)d.NotificationFilter_Incidents_MinLevel)
                .Where(d => d.User.CloudUserId.HasValue || !string.IsNullOrWhiteSpace(d.FirebaseRegistrationToken))
                .Select(d => new
                {
                    CloudUserId = d.User.CloudUserId,
                    UserId = d.UserId,
                    DeviceId = d.DeviceId,
                    NotificationChannelToken = d.NotificationChannelToken,
                    FirebaseRegistrationToken = d.FirebaseRegistrationToken,
                    PushNotifications = d.User.PushNotifications,
                    EmailNotifications = d.User.EmailNotifications,
                })
                .ToListAsync();

            if (ndevices.Count > 0)
            {
                List<NotificationRequest.UserTargetDescriptor> targetUsers = new();
                // One descriptor per CloudUserId. Rows without a CloudUserId are grouped per local
                // user, each group with a null UserId. The email and push flags are taken from the first
                // row of each group.
                foreach (var u in ndevices.GroupBy(e => (e.CloudUserId, LocalUserId: e.CloudUserId.HasValue ? 0 : e.UserId)))
                {

                    var targetDevice = u.First();
                    NotificationRequest.UserTargetDescriptor usr = new()
                    {
                        UserId = u.Key.CloudUserId,
                    };
                    if (targetDevice.EmailNotifications)
                        usr.Flags |= NotificationRequest.UserTargetDescriptor.eFlags.EmailNotificationsEnabled;
                    // The device list is attached only when the group's first row has push on.
                    // Every row in the group becomes a device entry.
                    if (targetDevice.PushNotifications)
                    {
                        // Push notifications need to be specified per device.
                        List<NotificationRequest.UserTargetDescriptor.DeviceTargetDescriptor> targetDevices = new();
                        foreach (var nd in u)
                        {
                            NotificationRequest.UserTargetDescriptor.DeviceTargetDescriptor dev = new()
                            {
                                NotificationChannelToken = nd.NotificationChannelToken,
                                FirebaseToken = nd.FirebaseRegistrationToken,
                                DeviceId = nd.DeviceId,
                            };
                            targetDevices.Add(dev);
                        }
                        usr.DeviceTargets = targetDevices;
                    }

                    // Cloud users get one channel token, the first non-blank token among their
                    // devices. For local-user groups this stays unset.
                    if (u.Key.CloudUserId.HasValue)
                        usr.NotificationChannelToken = u.Select(t => t.NotificationChannelToken).WhereNotNullOrWhitespace().FirstOrDefault();

                    targetUsers.Add(usr);

                }

                // The keys are fixed and distinct, so Add cannot hit a duplicate. Values such as
                // "qs" may be null when spaceInfo is null.
                Dictionary<string, string> notificationData = new Dictionary<string, string>();
                notificationData.Add("id", incident.Id.ToString());
                notificationData.Add("t", ((int)incidentType).ToString());
                notificationData.Add("f", ((int)incidentFlags).ToString());
                notificationData.Add("c", incident.Category);
                notificationData.Add("qid", reqTargetQuantumSpaceId.ToString());
                notificationData.Add("qs", spaceInfo?.Name);
                notificationData.Add("eid", incident.ReportedByEntityId);
                notificationData.Add("et", incident.ReportedByEntityType2.ToString());
                notificationData.Add("s", incident.TargetService);
                notificationData.Add("m", incident.TargetModule);
                notificationData.Add("a", incident.TargetEndpoint);
                notificationData.Add("dt", incident.DataType.Clamp(1_000, "..."));
                notificationData.Add("d", incident.Data.Clamp(10_000, "..."));

                // Title and Body go through Clamp with limits of 1024 and 2048. Flags is always
                // sent as 0.
                var notificationReq = new NotificationRequest()
                {
                    GlobalId = Registry.GlobalId,
                    Flags = 0,
                    Targets = targetUsers,
                    Title = incident.Title.Clamp(1024, "..."),
                    Body = incident.Description.Clamp(2048, "..."),
                    Data = notificationData,
                };

                // Remote exceptions are ignored on this call, so failure shows up as a null result
                // or a non-success code. Both are only traced, and neither affects the other jobs.
                notificationTask = TaskEx.RunSafe2(async Task () =>
                {
                    var r = await GlowClient.Call(NotificationActions.SendIncidentNotification, notificationReq).IgnoreRemoteExceptions().InvokeAsync();
                    if (r == null)
                        DebugEx.TraceLog($"Failed to send notifications.");
                    else if (r.ResultCode != NotificationResponse.eResultCodes.Success)
                        DebugEx.TraceLog($"Failed to send notifications, {r.ResultCode}.");
                }, true);

            }
        }
        Task emailTask = Task.CompletedTask;
        {
            // The port falls back to 587 when the "SMTP_HP" value does not parse.
            string? Sender_Email = await Registry.ReadConfig("Email");
            string? SendgridKey_AK = await Registry.ReadConfig("SG_AK");
            string? SMTP_HN = await Registry.ReadConfig("SMTP_HN");
            int SMTP_Port = (await Registry.ReadConfig("SMTP_HP")).ParseToInt32(587);
            string? SMTP_Username = await Registry.ReadConfig("SMTP_U");
            string? SMTP_Password = await Registry.ReadConfig("SMTP_P");

            // Email is attempted only if SendGrid is usable (sender plus key) or SMTP is usable
            // (host, user and password). When both are usable, SMTP is chosen below.
            if((Sender_Email is not null && SendgridKey_AK is not null) || (SMTP_HN is not null && SMTP_Username is not null && SMTP_Password is not null))
            {

                string? senderName = await Registry.ReadConfig("Name");

                // Recipients must be targets with a non-null email, email notifications on, and a
                // username other than "root". Cacheable lets the query result be served from the
                // second-level cache.
                var emails = await db.Users.Where(u => targets.Contains(u.Id) &&
                u.Email != null && u.Username != "root" && u.EmailNotifications == true)
                    .Select(u => new { Email = u.Email, Name = u.Name }).Cacheable().ToListAsync();


                if (emails.Count > 0)
                {
                    // Only the title is clamped, to 60. A null title leaves just the fixed prefix,
                    // because concatenating null adds nothing.
                    var subject = $"[{incident.IncidentType}] New incident from Lighthouse '{senderName}'. " + incident.Title?.Clamp(60, "...");

                    var plainTextContent = $"" +
                        $"Quantum-Space : {spaceInfo?.Name ?? "[None]"}" + Environment.NewLine +
                        $"Title : {incident.Title}" + Environment.NewLine +
                        $"Description : {incident.Description}" + Environment.NewLine +
                        $"Category : {incident.Category}" + Environment.NewLine +
                        $"EntityId : {incident.ReportedByEntityId}" + Environment.NewLine +
                        $"EntityType : {incident.ReportedByEntityType2}" + Environment.NewLine +
                        $"Service : {incident.TargetService}" + Environment.NewLine +
                        $"Module : {incident.TargetModule}" + Environment.NewLine +
                        $"Action : {incident.TargetEndpoint}" + Environment.NewLine +
                        $"DataType : {incident.DataType.Clamp(1_000, "...")}" + Environment.NewLine +
                        $"Data : {incident.Data.Clamp(10_000, "...")}" + Environment.NewLine;


                    // The HTML body encodes every value, while the plain-text body above inserts
                    // the same fields as they are.
                    var htmlContent = $"" +
                        $"<strong>Quantum-Space</strong> : {HttpUtility.HtmlEncode(spaceInfo?.Name ?? "[None]")}" +
                        $"<br/><strong>Title</strong> : {HttpUtility.HtmlEncode(incident.Title)}" +
                        $"<br/><strong>Description</strong> : {HttpUtility.HtmlEncode(incident.Description)}" +
                        $"<br/><strong>Category</strong> : {HttpUtility.HtmlEncode(incident.Category)}" +
                        $"<br/><strong>EntityId</strong> : {HttpUtility.HtmlEncode(incident.ReportedByEntityId)}" +
                        $"<br/><strong>EntityType</strong> : {HttpUtility.HtmlEncode(incident.ReportedByEntityType2.ToString())}" +
                        $"<br/><strong>Service</strong> : {HttpUtility.HtmlEncode(incident.TargetService)}" +
                        $"<br/><strong>Module</strong> : {HttpUtility.HtmlEncode(incident.TargetModule)}" +
                        $"<br/><strong>Action</strong> : {HttpUtility.HtmlEncode(incident.TargetEndpoint)}" +
                        $"<br/><strong>DataType</strong> : {HttpUtility.HtmlEncode(incident.DataType.Clamp(1_000, "..."))}" +
                        $"<br/><strong>Data</strong> : {HttpUtility.HtmlEncode(incident.Data.Clamp(10_000, "..."))}<br/>";

                    // A configured name goes in front. For example, "Site A" becomes "Site A -
                    // Welbelio Glow Lighthouse".
                    var fromName = "Welbelio Glow Lighthouse";
                    if (!string.IsNullOrWhiteSpace(senderName))
                        fromName = $"{senderName} - " + fromName;

                    if(SMTP_HN is not null && SMTP_Username is not null && SMTP_Password is not null)
                    {
                        emailTask = TaskEx.RunSafe2(async Task () =>
                        {
                            MimeKit.BodyBuilder bodyBuilder = new MimeKit.BodyBuilder();
                            bodyBuilder.HtmlBody = htmlContent;
                            bodyBuilder.TextBody = plainTextContent;

                            MimeKit.MimeMessage? mailMessage = new MimeKit.MimeMessage()
                            {
                                Subject = subject,
                                Body = bodyBuilder.ToMessageBody(),
                            };

                            try
                            {
                                // With no sender address set, the mail goes out from the SMTP user.
                                mailMessage.From.Add(new MimeKit.MailboxAddress(fromName, Sender_Email ?? SMTP_Username));
                                foreach (var to in emails)
                                {
                                    // Blank addresses are skipped, and a null name becomes
                                    // "Unknown user".
                                    if (!string.IsNullOrWhiteSpace(to.Email))
                                        mailMessage.To.Add(new MimeKit.MailboxAddress(to.Name ?? "Unknown user", to.Email));
                                }

                                try
                                {
                                    using (var smtpClient = new MailKit.Net.Smtp.SmtpClient())
                                    {
                                        // The host, port and credentials are the config values
                                        // read above. Auto lets MailKit pick the TLS mode for the
                                        // port.
                                        await smtpClient.ConnectAsync(SMTP_HN, SMTP_Port, MailKit.Security.SecureSocketOptions.Auto);
                                        await smtpClient.AuthenticateAsync(SMTP_Username, SMTP_Password);
                                        await smtpClient.SendAsync(mailMessage);
                                        await smtpClient.DisconnectAsync(true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A connect, authenticate or send failure is only traced.
                                    // Joining the anonymous recipient objects prints each one's
                                    // Email and Name.
                                    DebugEx.TraceLog($"Could not send emails to {string.Join(", ", emails)}. Error: {ex.Message} ");
                                }
                            }
                            finally
                            {
                                // The message is disposed whether building it or sending it
                                // failed.
                                mailMessage?.Dispose();
                            }
                        }, true);
                    }
                    else if (SendgridKey_AK is not null && Sender_Email is not null)
                    {
                        // This path needs both the key and the sender address, and it runs only
                        // when SMTP is not fully configured.
                        var client = new SendGridClient(SendgridKey_AK);
                        var from = new EmailAddress(Sender_Email, fromName);

                        var tos = new List<EmailAddress>();
                        foreach (var to in emails)
                        {
                            if (!string.IsNullOrWhiteSpace(to.Email))
                                tos.Add(new EmailAddress(to.Email, to.Name ?? "Unknown user"));
                        }

                        // No job is started when every address is blank, so emailTask stays
                        // completed.
                        if (tos.Count > 0)
                        {
                            // One SendGrid message carries all recipients, with both the
                            // plain-text and the HTML bodies.
                            var msg = MailHelper.CreateSingleEmailToMultipleRecipients(from, tos, subject, plainTextContent, htmlContent);

                            emailTask = TaskEx.RunSafe2(async Task () =>
                            {
                                var response = await client.SendEmailAsync(msg);
                                // On a non-success status, the response body is read and traced
                                // along with the recipient list.
                                if (!response.IsSuccessStatusCode)
                                {
                                    var sTo = string.Join(", ", emails);
                                    var respBody = await response.Body.ReadAsStringAsync();
                                    DebugEx.TraceLog($"Could not send emails to {sTo}. Error: {respBody} ");
                                }
                            }, true);
                        }
                    }
                }
            }
        }

        // Jobs that were never started are still Task.CompletedTask, so this waits only for the
        // work actually begun.
        await Task.WhenAll([
            pushTask,
            notificationTask,
            emailTask
        ]);
        }finally{
            // Runs after WhenAll, and also after the early return or any exception, so each push
            // releases its context.
            if(db is not null)
              await db.DisposeAsync();
          }
    }
    #endregion
}
