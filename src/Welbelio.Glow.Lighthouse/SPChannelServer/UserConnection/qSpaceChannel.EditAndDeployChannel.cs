/*
 * Handles two requests on a quantum space's user channel: editing the space's settings and opening
 * a deployment channel, with a set of CheckPermission overloads that gate both. An edit runs as
 * permission check, input validation, loading the database entity, noting which changes need a
 * redeploy, applying every field, rebuilding the domain list and (for virtual spaces) the child
 * list, and saving. After the save it updates the in-memory qSpace graph, broadcasts domain
 * updates and records a timeline entry with a before/after changeset. Opening a deployment checks
 * permission, the deployment lock and the DisableDeployments flag before accepting the channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using static System.Text.Json.JsonSerializer;

using Welbelio;
using Welbelio.Glow.API;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Welbelio.Services.Glow.Report.v1;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Messages.ChannelManagement;
using Welbelio.VFSharp;
using Microsoft.EntityFrameworkCore;

using Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy.ChannelOpenRequest;
using Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy.ChannelOpenResponse;
using Edit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit;
using DomainInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create.Request.DomainInfo;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel {

        /// <summary>
        /// Failures come back as a response with IsSuccess false instead of an exception.
        /// Validation errors return before anything is changed. Errors while applying or saving
        /// return the inner exception's message when there is one. A permission failure sets
        /// IsPermissionDenied.
        /// </summary>
        public async Task<Edit.Response> handle_qSpace_Manage_Edit(Edit.Request req, CancellationToken cancellationToken) {
            try {
                await CheckPermission(QuantumSpacePermissions.ManagementPermissions.Edit);
                long _qSpaceId = qSpaceId;
                string? qspaceEnvName = req.EnvironmentName?.TrimOrNull();

                dbMasterSchemaContext db = Registry.DB_Master.GetDB();
                try {
                    List<string> needsDeployment = new();
                    // Only a non-empty name is checked, so a missing or blank name passes and is
                    // stored as given by TrimOrNull.
                    if (!string.IsNullOrEmpty(qspaceEnvName) && !qspaceEnvName.IsCharacterSet(Welbelio.Extensions.AlphaNumeric_WithUnderscore))
                        return new() { IsSuccess = false, Message = $"qSpace EnvironemtName '{qspaceEnvName}' contains invalid characters." };
                    // Children, domains, owner and users are loaded with the entity so that
                    // clearing Children and QuantumSpaceDomains below acts on the rows that
                    // already exist.
                    QuantumSpace? qSpaceModel = await db.QuantumSpaces.Include(q => q.Children).Include(q => q.Owner).Include(q => q.QuantumSpaceDomains).Include(q => q.Users).FirstOrDefaultAsync(r => r.Id == _qSpaceId);
                    if (qSpace == null || qSpaceModel == null)
                        return new() { IsSuccess = false, Message = $"qSpace '{qSpace!.Name}' could not be loaded" };
                    // does not allow to move a domain to another qspace
                    if (req.Domains != null) {
                        // Every requested domain is checked before any field changes, so one
                        // domain owned by another space rejects the whole edit. A domain that is
                        // unassigned or already on this space passes.
                        foreach (KeyValuePair<string, DomainInfo> entry in req.Domains) {
                            if (string.IsNullOrWhiteSpace(entry.Key))
                                continue;
                            string domainKey = entry.Key.Trim().ToLowerInvariant();
                            // The stored domain is lower-cased and compared with the trimmed,
                            // lower-cased key, so "Example.COM " matches "example.com".
                            QuantumSpaceDomain? domain = await db.QuantumSpaceDomains.Where(r => r.Domain.ToLower() == domainKey).FirstOrDefaultAsync();
                            if (domain != null && domain.QuantumSpaceId != qSpace.Id) {
                                string qspaceName = Registry.QuantumSpaces.TryGetOrDefault(domain.QuantumSpaceId)?.Name ?? "unknown";
                                return new() { IsSuccess = false, Message = $"Domain '{entry.Key}' is assigned to '{qspaceName}'" };
                            }
                        }
                    }
                    // The snapshot is taken before any field is assigned so the timeline changeset
                    // can compare the old state with the saved one.
                    string? changeset_Before = qSpaceModel?.ToJSON(indent: false);
                    // Only Type and EnvironmentName changes are reported as needing deployment.
                    // For example, a Type change from A to B adds "Type : A -> B", while the other
                    // settings are saved without being listed.
                    if (qSpaceModel.Type != req.Type) {
                        needsDeployment.Add($"Type : {qSpaceModel.Type} -> {req.Type}");
                    }
                    if (qSpaceModel.EnvironmentName != qspaceEnvName) {
                        needsDeployment.Add($"Environment name : \"{qSpaceModel.EnvironmentName}\" -> \"{qspaceEnvName}\"");
                    }
                    try {
                        qSpaceModel.Type = req.Type;
                        qSpaceModel.EnvironmentName = qspaceEnvName;
                        qSpaceModel.Description = req.Description?.Clamp(4096, "...");
                        qSpaceModel.ExtraCORS = req.ExtraCORS?.GetUnique()?.ToJSON(indent: false)!;

                        qSpaceModel.LoggingHandlingMode_IP = req.LoggingHandlingMode_IP;
                        qSpaceModel.LoggingHandlingMode_Email = req.LoggingHandlingMode_Email;
                        qSpaceModel.LoggingHandlingMode_Telephone = req.LoggingHandlingMode_Telephone;
                        qSpaceModel.LoggingHandlingMode_CreditCard = req.LoggingHandlingMode_CreditCard;

                        qSpaceModel.LogLevel_Prism = req.LogLevel_Prism;
                        qSpaceModel.LogLevel_Firefly = req.LogLevel_Firefly;
                        qSpaceModel.LogLevel_Kaleidoscope = req.LogLevel_Kaleidoscope;
                        qSpaceModel.LogLevel_Lighthouse = req.LogLevel_Lighthouse;

                        qSpaceModel.LoggingFlags_Prism = req.LoggingFlags_Prism;
                        qSpaceModel.LoggingFlags_Firefly = req.LoggingFlags_Firefly;
                        qSpaceModel.LoggingFlags_Kaleidoscope = req.LoggingFlags_Kaleidoscope;
                        qSpaceModel.LoggingFlags_Lighthouse = req.LoggingFlags_Lighthouse;

                        qSpaceModel.XFrameOptions = req.XFrameOptions?.TrimOrNull();

                        qSpaceModel.GlobalRateLimit = req.GlobalRateLimit;
                        qSpaceModel.ServerTimings = req.ServerTimings;
                        qSpaceModel.DisableDeployments = req.DisableDeployments;

                        // A request without a ResponseCompression section leaves compression
                        // enabled both in general and over HTTPS.
                        qSpaceModel.ResponseCompression = req.ResponseCompression?.Enabled ?? true;
                        qSpaceModel.ResponseCompressionOverHttps = req.ResponseCompression?.EnableForHttps ?? true;
                        // A missing MIME type list stores null. Otherwise the entries are joined
                        // with commas into one column.
                        qSpaceModel.ResponseCompression_MimeTypes = req.ResponseCompression?.MimeTypes == null ? null : string.Join(",", req.ResponseCompression.MimeTypes).TrimOrNull();
                        qSpaceModel.ResponseCompression_ExcludeMimeTypes = req.ResponseCompression?.ExcludedMimeTypes == null ? null : string.Join(",", req.ResponseCompression.ExcludedMimeTypes).TrimOrNull();

                        // ResponseCaching also defaults to enabled when its section is missing.
                        qSpaceModel.ResponseCaching = req.ResponseCaching?.Enabled ?? true;

                        // Child links are rebuilt only for virtual spaces, and req.Children is
                        // ignored otherwise. The database rows are emptied first, and the in-memory
                        // Parents/Children graph is rebuilt after the save, so the new list replaces
                        // the old one instead of merging with it.
                        List<QuantumSpaceInfo>? newChildInfos = null;
                        if (qSpaceModel.IsVirtual) {
                            newChildInfos = new();
                            qSpaceModel.Children?.Clear();

                            ICollection<QuantumSpaceChild> childrenQSpaces = qSpaceModel.Children ?? (qSpaceModel.Children = new List<QuantumSpaceChild>());
                            int childOrder = 0;
                            if (req.Children != null) {
                                // Order numbers follow the request's sequence starting at 0. Any
                                // invalid child throws, which skips the save and returns the
                                // message from the catch below.
                                foreach (long childId in req.Children.GetUnique()) {
                                    QuantumSpace? childQSpace = db.QuantumSpaces.Where(q => q.Id == childId).FirstOrDefaultAsync().Result;
                                    if (childQSpace == null)
                                        throw new Exception($"Could not find child qspace id:{childId}");
                                    if (childQSpace.IsVirtual)
                                        throw new Exception($"Cannot have virtual qspace '{childQSpace.Name}' for a child");
                                    // A non-admin may only link children whose OwnerId is their
                                    // own user id.
                                    if (!User.IsAdmin && childQSpace.OwnerId != User.Id)
                                        throw new Exception($"Access denied for qspace '{childQSpace.Name}'");
                                    childrenQSpaces.Add(new() { Child = childQSpace, Order = childOrder++ });
                                    // The database link is added even when the child is not found
                                    // in Registry.QuantumSpaces. Only found children join the
                                    // in-memory graph after the save.
                                    if (Registry.QuantumSpaces.TryGetValue(childId, out QuantumSpaceInfo? childQSpaceInfo)) {
                                        newChildInfos.Add(childQSpaceInfo);
                                    }
                                }
                            }
                        }

                        // Domains are replaced, not merged. Any domain left out of the request is
                        // removed, and a null Domains dictionary removes them all.
                        qSpaceModel.QuantumSpaceDomains?.Clear();

                        ICollection<QuantumSpaceDomain> domains = qSpaceModel.QuantumSpaceDomains ?? (qSpaceModel.QuantumSpaceDomains = new List<QuantumSpaceDomain>());
                        if (req.Domains != null) {
                            foreach (KeyValuePair<string, DomainInfo> domain in req.Domains) {
                                if (string.IsNullOrWhiteSpace(domain.Key))
                                    continue;
                                try {
                                    domains.Add(new QuantumSpaceDomain() {
                                        Domain = domain.Key?.Trim(),
                                        CertificateId = domain.Value.CertificateId < 0 ? null : domain.Value.CertificateId,
                                        StrictTransportSecurity = domain.Value.StrictTransportSecurity,
                                        DefaultService = domain.Value.DefaultService?.TrimOrNull()
                                    });
                                }
                                catch { }
                            }
                        }

                        // The in-memory Parents/Children links are changed only after this save
                        // succeeds. A failed save therefore leaves the registry graph as it was.
                        await db.SaveChangesAsync();
                        if (newChildInfos != null) {
                            // This space is first removed from each old child's Parents, then the
                            // new children are linked in both directions. That keeps the Parents
                            // and Children sets consistent.
                            if (qSpace!.Children != null) {
                                foreach (QuantumSpaceInfo child in qSpace.Children) {
                                    child.Parents.Remove(qSpace);
                                }
                            }
                            qSpace.Children.Clear();
                            foreach (QuantumSpaceInfo childInfo in newChildInfos) {
                                childInfo.Parents.Add(qSpace);
                                qSpace.Children.Add(childInfo);
                            }
                        }
                    }
                    catch (Exception ex) {
                        return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
                    }
                    try {
                        // The database change is already committed here, so a failed broadcast is
                        // only logged and the edit still reports success.
                        await Helpers.broadcastQspaceDomainUpdates(_qSpaceId);
                    }
                    catch (Exception ex) {
                        DebugEx.Assert(ex, "Failed to broadcast domain updates", false);
                    }

                    // Time entry
                    await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_edited_quantum_space)
                        .WithValue_User("user", User)
                        .WithValue_QuantumSpace("qspace", qSpace)
                        .ForDeploymentId(qSpace.DeploymentId)
                        .WithChangeSet(changeset_Before, qSpaceModel)
                        .SubmitAsync(Registry.DB_Master);

                    // An empty NeedsDeployment list means neither Type nor EnvironmentName
                    // changed.
                    return new() { IsSuccess = true, NeedsDeployment = needsDeployment };
                }
                finally {
                    // The context is disposed on every path out of the inner block, including the
                    // early returns.
                    await db.DisposeAsync();
                }
            }
            catch (Exception ex) {
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                return new Edit.Response() { IsSuccess = false, IsPermissionDenied = ex is PermissionDeniedException, Message = ex.InnerException?.Message ?? ex.Message };
            }
        }

        /// <summary>
        /// Decides whether a deployment channel may open. Deploying needs the Deploy hologram
        /// permission, for virtual spaces as for the others. Every failure becomes a
        /// channel denial carrying the exception message.
        /// </summary>
        private async Task<object> handle_qSpace_Deploy_ChannelOpenRequest(Request req, CancellationToken cancellationToken) {
            try {
                if (qSpace.IsVirtual)
                    await CheckPermission(QuantumSpacePermissions.HologramPermissions.Deploy);
                else
                    await CheckPermission(QuantumSpacePermissions.HologramPermissions.Deploy);

                // A missing qSpace or DeploymentLocker counts as locked, so the channel is denied.
                if (qSpace?.DeploymentLocker?.IsLocked() ?? true)
                    return DenyNewChannel("Deployment already in progress!");

                // This reads only the DisableDeployments column. If the row is missing the result
                // is false, and the lookup below then denies with "Could not find qspace!".
                if (await Registry.DB_Master.ExecuteQueryAsync((dbMasterSchemaContext db) => db.QuantumSpaces.Where(q => q.Id == qSpaceId).Select(q => q.DisableDeployments).FirstOrDefaultAsync()))
                    return DenyNewChannel("Deployments are disabled for this quantum space!");

                dbMasterSchemaContext db = Registry.DB_Master.GetDB();
                try {
                    QuantumSpace? qSpaceModel = await db.QuantumSpaces.Where(q => q.Id == qSpaceId).FirstOrDefaultAsync();
                    if (qSpaceModel == null)
                        return DenyNewChannel("Could not find qspace!");

                    // The client learns the Lighthouse version and whether any secrets provider
                    // other than None is configured.
                    Response userData = new() { LighthouseVersion = Registry.Version, HasSecrets = qSpaceModel.SecretsProvider != Welbelio.Glow.API.Internal.SecretsProviders.None };
                    // The accept response is built first and the deploy payload is attached as its
                    // UserData.
                    Welbelio.SPChannel.Messages.ChannelManagement.ChannelOpenResponse response = AcceptNewChannel<SequentialChannel>(req, DeployRequestHandler, null);
                    response.UserData = userData;

                    return response;
                }
                finally {
                    await db.DisposeAsync();
                }
            }
            catch (Exception ex) {
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                // Permission and other failures both deny the channel, and the denial carries the
                // exception message.
                return DenyNewChannel(ex.Message!);
            }
        }

        /// <summary>
        /// Admins and the space owner pass every check. Otherwise the Logs masks of the user's
        /// roles, as combined by BitwiseOR, form the available set. The check passes only when
        /// every requested bit is in that set. For example, with request bits 1|4 and available bit
        /// 4, request &amp; available is 4, not 5, so it throws.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.LogsPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.LogsPermissions availablePerms = (QuantumSpacePermissions.LogsPermissions)(await getRoles(User.Id)).Select(r => (long)r.Logs).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.LogsPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Holograms masks. Deploy checks go through here.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.HologramPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.HologramPermissions availablePerms = (QuantumSpacePermissions.HologramPermissions)(await getRoles(User.Id)).Select(r => (long)r.Holograms).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.HologramPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Services masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ServicePermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ServicePermissions availablePerms = (QuantumSpacePermissions.ServicePermissions)(await getRoles(User.Id)).Select(r => (long)r.Services).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ServicePermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Incidents masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.IncidentsPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.IncidentsPermissions availablePerms = (QuantumSpacePermissions.IncidentsPermissions)(await getRoles(User.Id)).Select(r => (long)r.Incidents).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.IncidentsPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Management masks. Edit checks go through here.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ManagementPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ManagementPermissions availablePerms = (QuantumSpacePermissions.ManagementPermissions)(await getRoles(User.Id)).Select(r => (long)r.Management).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ManagementPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Entities masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.EntityPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.EntityPermissions availablePerms = (QuantumSpacePermissions.EntityPermissions)(await getRoles(User.Id)).Select(r => (long)r.Entities).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.EntityPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Management_Alerts masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ManagementAlertsPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ManagementAlertsPermissions availablePerms = (QuantumSpacePermissions.ManagementAlertsPermissions)(await getRoles(User.Id)).Select(r => (long)r.Management_Alerts).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ManagementAlertsPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Management_Jobs masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ManagementJobPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ManagementJobPermissions availablePerms = (QuantumSpacePermissions.ManagementJobPermissions)(await getRoles(User.Id)).Select(r => (long)r.Management_Jobs).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ManagementJobPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Management_Roles masks.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ManagementRolesPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ManagementRolesPermissions availablePerms = (QuantumSpacePermissions.ManagementRolesPermissions)(await getRoles(User.Id)).Select(r => (long)r.Management_Roles).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ManagementRolesPermissions)}:{request}");
        }
        /// <summary>
        /// Applies the same rule to the roles' Management_Users masks. The exception text names the
        /// enum type and the requested flags.
        /// </summary>
        private async Task CheckPermission(QuantumSpacePermissions.ManagementUsersPermissions request) {
            if (User.IsAdmin || IsOwner)
                return;
            QuantumSpacePermissions.ManagementUsersPermissions availablePerms = (QuantumSpacePermissions.ManagementUsersPermissions)(await getRoles(User.Id)).Select(r => (long)r.Management_Users).BitwiseOR(0L);
            if ((request & availablePerms) != request)
                throw new PermissionDeniedException($"{nameof(QuantumSpacePermissions.ManagementUsersPermissions)}:{request}");
        }
    }
}
