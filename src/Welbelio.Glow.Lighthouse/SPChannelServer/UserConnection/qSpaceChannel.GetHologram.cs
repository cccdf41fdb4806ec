/*
 * Answers two requests on the qSpace channel: one returns a serialized hologram for the quantum
 * space, the other returns autocomplete suggestions for searching logs. Each handler checks a
 * permission first and opens its own master database context. Any exception becomes a failure
 * reply carrying IsPermissionDenied and a message, so nothing is thrown back to the channel. The
 * hologram comes from one of three places: a partial service hologram fetched over the Fiber bus
 * in reactor debugging, a stored hologram file, or the space's current hologram, and the last two
 * are stamped with deployment details. Suggestions combine the current hologram's Prism schema,
 * the newest deployment ids and the recent value sets kept by the ray log writer.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.Glow.SDK.Fiber;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using Welbelio.Services.Glow.Report.v1.API;
using System.Linq;
using Welbelio.Glow.API.Internal.Fiber.EntityBus;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using System.IO;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;
using Logs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    using Hologram = Welbelio.Glow.SDK.Hologram;
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Every success reply carries the EnvironmentName resolved near the top, including the
        /// reply with a null hologram.
        /// </summary>
        async Task<GetHologram.Response> handle_qSpace_GetHologram(GetHologram.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A PermissionDeniedException thrown here is caught below, which sets
                // IsPermissionDenied and skips the debug assertion.
                await CheckPermission(HologramPermissions.ViewCurrent);

                using dbMasterSchemaContext db = Registry.DB_Master.GetDB();

                long? deployId = null;
                // The field is copied to a local for the null check, but later lines read
                // this.qSpace directly.
                QuantumSpaceInfo? qSpace = this.qSpace;
                if (qSpace == null)
                    return new GetHologram.Response() {IsSuccess = false, Message = "Could not get qSpace"};

                // Only the type and environment name columns of this space's row are fetched.
                var spaceInfo = await db.QuantumSpaces.Where(q => q.Id == this.qSpaceId).Select(q => new {Type = q.Type, __env = q.EnvironmentName}).FirstOrDefaultAsync();
                string env = spaceInfo.__env;
                // With no stored environment name, the space type decides: a Development space
                // gives "Development", any other type gives "Production".
                if (env == null)
                    env = spaceInfo.Type == QuantumSpaceTypes.Development ? "Development" : "Production";
                

                // The reactor debugger branch runs only inside the reactor and only when the
                // request names a service. It returns early, so the deployment stamping below is
                // skipped.
                if (Registry.IsRunningInReactor && req.ReactorDebuggerPartialServiceHologram != null)
                {
                    Welbelio.Glow.Fiber.Kaleidoscope.Fiber _fiber = Registry.SystemFiberMQ;
                    string exchName = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ReactorDebuggerExchangeName;
                    // The routing key uses the lowercased service name, while the request body
                    // keeps the original casing.
                    string routingKey = _fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, req.ReactorDebuggerPartialServiceHologram.ToLowerInvariant(), true);
                    

                    Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Request request = new Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Request() { ServiceName = req.ReactorDebuggerPartialServiceHologram };
                    // This is a request/response call over the Fiber bus, and the caller's
                    // cancellation token is passed through.
                    ValueTask<FiberMsg> fmsg = _fiber.CallAsync(exchName, routingKey, request, cancellationToken);
                    FiberMsg res = await fmsg.ConfigureAwait(false);

                    // A reply of any other message type is handled the same way as an unsuccessful
                    // reply.
                    Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response? response = res as Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response;
                    if (response == null || !response.IsSuccess)
                        return new GetHologram.Response() { IsSuccess = false, Message = $"Could not get service hologram. {response?.Message}" };

                    if (response.Hologram == null)
                        return new GetHologram.Response() { IsSuccess = false, Message = $"Could not get service hologram. (null buffer)" };

                    // The buffer is deserialized so the space id and name can be overwritten, and
                    // then it is serialized again for the reply.
                    Hologram? hologram = HologramTools.Deserialize(response.Hologram);
                    if (hologram == null)
                        return new GetHologram.Response() { IsSuccess = false, Message = $"Could not get service hologram. (deserialize failed)" };

                    hologram.QuantumSpaceId = this.qSpaceId;
                    hologram.QuantumSpaceName = this.qSpaceName;

                    return new GetHologram.Response() {IsSuccess = true, Hologram = HologramTools.Serialize(hologram), EnvironmentName = env};

                }

                Hologram? h = null;
                // Without a HologramId the current hologram is used. The stamping below writes to
                // the clone returned by ShallowClone, not to the reference held in
                // qSpace.Hologram.
                if (req.HologramId == null)
                {
                    h = qSpace.Hologram?.ShallowClone();
                    // A space with no current hologram is reported as success with a null
                    // hologram, not as an error.
                    if (h == null)
                        return new GetHologram.Response() { IsSuccess = true, Hologram = null, EnvironmentName = env };
                }
                else
                {
                    // A missing file is reported as not found before any attempt to deserialize it
                    // with the hologram password.
                    string hologramPath = Registry.GetDirectory_HologramFile(this.qSpace.Id, req.HologramId.Value);
                    if (File.Exists(hologramPath) == false)
                        return new GetHologram.Response() { IsSuccess = false, Message = "Hologram not found" };

                    h = await HologramTools.DeserializeAsync(hologramPath, Registry.HologramPassword);
                    if (h == null)
                        return new GetHologram.Response() { IsSuccess = false, Message = "Could not load Hologram" };
                }


                Deployment? deployment = null;
                // Deployment details come from the space's current deployment, even when a stored
                // hologram is requested by id.
                deployId = this.qSpace.DeploymentId;
                if (deployId != null)
                {
                    deployment = await db.Deployments.Where(d => d.Id == deployId.Value).FirstOrDefaultAsync();
                }


                // Without a deployment, the id and version fall back to 0, the timestamp to
                // default, EnvironmentName to null, and the type to the enum's zero value.
                h.DeploymentId = deployId ?? this.qSpace.DeploymentId ?? 0;
                h.DeploymentVersion = deployment?.DeploymentVersion ?? 0;
                h.DeploymentTimestamp = deployment?.Timestamp ?? default;
                h.EnvironmentName = deployment?.EnvironmentName;
                h.QuantumSpaceId = this.qSpaceId;
                h.QuantumSpaceName = this.qSpaceName;
                // The stored numeric type is cast to the SDK enum.
                h.QuantumSpaceType = (Welbelio.Glow.SDK.QuantumSpaceTypes)(deployment?.QuantumSpaceType ?? 0);


                return new GetHologram.Response() { IsSuccess = true, Hologram = HologramTools.Serialize(h), EnvironmentName = env };

            }
            catch (Exception ex)
            {
                // Only exceptions other than a permission denial trigger the debug assertion; both
                // kinds produce a failure reply.
                if (!(ex is PermissionDeniedException))
                    DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetHologram");

                GetHologram.Response response = new GetHologram.Response();
                response.IsSuccess = false;
                response.IsPermissionDenied = ex is PermissionDeniedException;
                // The inner exception's message is preferred, so a wrapping exception reports its
                // underlying cause.
                response.Message = ex.InnerException?.Message ?? ex.Message;
                return response;
            }
        }


        
        /// <summary>
        /// Nothing is written here. Apart from one deployment query, all data is read from the
        /// space's in-memory state.
        /// </summary>
        async Task<Logs.AutoCompleteSuggestions.Response>
            handle_qSpace_Logs_AutoCompleteSuggestions(
                Logs.AutoCompleteSuggestions.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(LogsPermissions.View);

                using dbMasterSchemaContext db = Registry.DB_Master.GetDB();
                long _qSpaceId = this.qSpaceId;

                // 1. Build the Service/Module/Action dictionary from the hologram.
                //    Service and module keys are case-insensitive (OrdinalIgnoreCase);
                //    action sets are case-sensitive (Ordinal).
                var serviceModules =
                    new Dictionary<string, Dictionary<string, HashSet<string>>>(
                        StringComparer.OrdinalIgnoreCase);

                // The live hologram is read without cloning; only reads are made from it.
                Hologram? hologram = this.qSpace.Hologram;
                if (hologram?.PrismSchema?.Services != null)
                {
                    foreach (Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor svc in hologram.PrismSchema.Services)
                    {
                        // The service map ignores case, so services whose names differ only by
                        // case merge into one entry that keeps the first spelling seen as its key.
                        if (!serviceModules.TryGetValue(svc.Name, out var modsCS))
                        {
                            modsCS = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
                            serviceModules[svc.Name] = modsCS;
                        }

                        if (svc.Modules != null)
                        {
                            foreach (ModuleDescriptor mod in svc.Modules)
                            {
                                // Modules follow the same rule within a service: "Orders" and
                                // "orders" share one action set.
                                if (!modsCS.TryGetValue(mod.Name, out var actions))
                                {
                                    actions = new HashSet<string>(StringComparer.Ordinal);
                                    modsCS[mod.Name] = actions;
                                }

                                if (mod.RestRoutes != null)
                                {
                                    // The HashSet drops duplicate action names, but its Ordinal
                                    // comparer keeps names that differ only by case as separate
                                    // entries.
                                    foreach (var route in mod.RestRoutes)
                                        actions.Add(route.ActionName);
                                }
                            }
                        }
                    }
                }


                // 2. Deployment IDs: the latest 100.
                var deploymentIds =
                    await db.Deployments.AsNoTracking()
                        .Where(d => d.QuantumSpaceId == _qSpaceId)
                        .OrderByDescending(d => d.Id)
                        .Select(d => d.Id)
                        .Take(100)
                        .ToListAsync();

                // Each array is null when the writer or that set is absent. The reply then carries
                // null for that field, not an empty array.
                string[]? clientIds = this.qSpace.RayLogDBWriter?.LatestSet_ClientId?.GetItems();
                string[]? sourceIps = this.qSpace.RayLogDBWriter?.LatestSet_SourceIP?.GetItems();
                string[]? categories = this.qSpace.RayLogDBWriter?.LatestSet_Category?.GetItems();
                string[]? rayTag = this.qSpace.RayLogDBWriter?.LatestSet_RayTag?.GetItems();
                string[]? appUserIds = this.qSpace.RayLogDBWriter?.LatestSet_AppUserId?.GetItems();
                string[]? appUserNames = this.qSpace.RayLogDBWriter?.LatestSet_AppUserName?.GetItems();
                string[]? appUserEmails = this.qSpace.RayLogDBWriter?.LatestSet_AppUserEmail?.GetItems();


                // CurrentDeploymentId is read from the space and CurrentDeploymentVersion from the
                // hologram; each falls back to 0 when its source is missing.
                return new Logs.AutoCompleteSuggestions.Response()
                {
                    IsSuccess = true,
                    CurrentDeploymentId = this.qSpace.DeploymentId ?? 0,
                    CurrentDeploymentVersion = hologram?.DeploymentVersion ?? 0,

                    ServiceModuleAction = serviceModules,
                    DeploymentIds = deploymentIds,

                    SourceIPs = sourceIps,
                    ClientIds = clientIds,
                    RayTags = rayTag,
                    Categories = categories,
                    AppUserIds = appUserIds,
                    AppUserNames = appUserNames,
                    AppUserEmails = appUserEmails
                };
            }
            catch (Exception ex)
            {
                // Permission denials skip the assertion here as well, and are flagged through
                // IsPermissionDenied.
                if (!(ex is PermissionDeniedException))
                    DebugEx.Assert(ex, "Unhandled exception");

                Logs.AutoCompleteSuggestions.Response response = new Logs.AutoCompleteSuggestions.Response();
                response.IsSuccess = false;
                response.IsPermissionDenied = ex is PermissionDeniedException;
                response.Message = ex.InnerException?.Message ?? ex.Message;
                return response;
            }
        }
    }
}
