/*
 * Builds the health report for a list of service names in the channel's qSpace. Each requested
 * name known to either the service table or the metrics log gets one entry. The entry joins the
 * service's active deployment id and version, an enabled flag and the first sample in its metrics
 * log. Names found in neither are skipped without error. A missing or empty list, or any thrown
 * exception, produces a failure response instead.
 */
using Certes;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse.Migrations;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Net.WebSockets;
using System.Text.Json;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth.ServiceDescriptor;
using qSpaceMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
#nullable enable

    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Returns the response rather than throwing, so the caller always gets IsSuccess and
        /// Message to inspect.
        /// </summary>
        public async ValueTask<qSpaceMessages.Service.GetServiceHealth.Response> handle_qSpace_Service_GetServiceHealth(qSpaceMessages.Service.GetServiceHealth.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // Only null or zero-length lists fail here; a list of only blank names passes and
                // yields a success with an empty Services list.
                if (req.Services == null || req.Services.Length == 0)
                {
                    return new qSpaceMessages.Service.GetServiceHealth.Response { IsSuccess = false, Message = "No services specified" };
                }

                var response = new qSpaceMessages.Service.GetServiceHealth.Response
                {
                    IsSuccess = true,
                    Services = new()
                };

                // DeploymentIDs
                var deploymentIds = Registry.EntityManager.GetActiveServiceDeploymentId(qSpaceId);

                // Blank and null names are filtered out before any lookup.
                foreach (var serviceName in req.Services.WhereNotNullOrWhitespace())
                {
                    // The || short-circuits, so when the name is absent from qSpace.Services but
                    // present in the metrics log, serviceInfo stays null and the service is still
                    // reported.
                    if (qSpace.Services.TryGetValue(serviceName, out var serviceInfo) || qSpace.ServiceMetricsLog.ContainsKey(serviceName))
                    {
                        // A freshly constructed sample is reported when the service has no metrics
                        // log entry.
                        QuantumSpaceInfo.MetricsSample sample = new();

                        if (qSpace.ServiceMetricsLog.TryGetValue(serviceName, out var metrics))
                        {
                            // Latest metrics sample of the service
                            sample = metrics.MetricsLog.FrontOrDefault();
                        }

                        // Flags start at zero, so IsEnabled is the only bit this method can set.
                        eFlags flags = 0;

                        // The service counts as enabled only when the qSpace is enabled too. For
                        // example, a disabled qSpace reports flags 0 even for an enabled service.
                        if (qSpace.IsEnabled)
                        {
                            // The ?? true treats a service known only from the metrics log as
                            // enabled.
                            if (serviceInfo?.IsEnabled ?? true)
                            {
                                flags |= eFlags.IsEnabled;
                            }
                        }

                        // The deployment map was fetched once before the loop, so every entry
                        // reads from that single result instead of querying per service.
                        var deploymentHistory = deploymentIds.TryGetOrDefault(serviceName);
                        // Sample fields are copied one-to-one into the descriptor, apart from
                        // Memory_Used_MB, which is renamed to MemoryUsed_MB.
                        response.Services.Add(new()
                        {
                            Name = serviceName,
                            DeploymentId = deploymentHistory.Item1,
                            DeploymentVersion = deploymentHistory.Item2,
                            Flags = flags,
                            
                            // Sample Data
                            MetricsTimestamp = sample.Timestamp,
                            Health = sample.Health,
                            CPU_Usage = sample.CPU_Usage,
                            Memory_Usage = sample.Memory_Usage,
                            MemoryUsed_MB = sample.Memory_Used_MB,
                            Disk_Free = sample.Disk_Free,
                            Disk_Usage = sample.Disk_Usage,
                            RequestCount = sample.RequestCount,
                            IncomingRequestCount = sample.IncomingRequestCount,
                            RequestDuration = sample.RequestDuration,
                            ResponseStatusCodes_000 = sample.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = sample.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = sample.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = sample.ResponseStatusCodes_5xx,
                            DBQueryDuration = sample.DBQueryDuration,
                            NetworkTx = sample.NetworkTx,
                            NetworkRx = sample.NetworkRx,
                            ConnectedClients = sample.ConnectedClients,
                            ConnectedPushHubClients = sample.ConnectedPushHubClients,
                            EntityTypes = sample.EntityTypes
                        });
                    }
                }

                // IsSuccess stays true even when no requested name matched.
                return response;
            }
            catch (Exception exc)
            {
                // A permission denial is an expected outcome, so only other exceptions raise the
                // debug assertion.
                if (exc is not PermissionDeniedException)
                {
                    DebugEx.Assert(exc, $"Unhandled exception in {nameof(handle_qSpace_Service_GetServiceHealth)}");
                }

                // The inner exception's message is preferred, so a wrapped failure reports its
                // underlying cause.
                return new qSpaceMessages.Service.GetServiceHealth.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = exc is PermissionDeniedException,
                    Message = exc.InnerException?.Message ?? exc.Message
                };
            }
        }

    }
}
