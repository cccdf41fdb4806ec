using Certes;
using Database.Reflection.Table;
using EFCoreSecondLevelCacheInterceptor;
using MetricsManager;
using MetricsManager.Containers;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Welbelio.ContentTypes;
using Welbelio.Database;
using Welbelio.EntityManaging;
using Welbelio.Extensions.Parse;
using Welbelio.Glow.API.Core;
using Welbelio.Glow.API.Hologram.SDK.Services.Interface;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.DeploymentPipeline;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Metrics;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Report;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.CrossEnv;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.External;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Files;
using Welbelio.Glow.API.RemoteAccess;
using Welbelio.Glow.API.Services.SDK;
using Welbelio.Glow.API.Services.SDK.External;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Entities.Definitions.Auth;
using Welbelio.Glow.Base.Extensions;
using Welbelio.Glow.Base.Types.Certificate;
using Welbelio.Glow.Base.Types.DNS;
using Welbelio.Glow.Base.Types.Geo;
using Welbelio.Glow.Base.Types.License;
using Welbelio.Glow.Base.Types.Metrics;
using Welbelio.Glow.Base.Types.Reporting;
using Welbelio.Glow.Base.Types.Report;
using Welbelio.Glow.Base.Utilities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse.CertificateManaging;
using Welbelio.Glow.Lighthouse.Clients;
using Welbelio.Glow.Lighthouse.Database.Entities;
using Welbelio.Glow.Lighthouse.Extensions;
using Welbelio.Glow.Lighthouse.GoogleAnalytics;
using Welbelio.Glow.Lighthouse.Logging;
using Welbelio.Glow.Lighthouse.Migrations;
using Welbelio.Glow.Lighthouse.QuantumSpaceManaging;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection.Metrics;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection.SubServices;
using Welbelio.Glow.Lighthouse.TimeZoneManaging;
using Welbelio.Glow.Lighthouse.UserManaging;
using Welbelio.Glow.Lighthouse.Utils;
using Welbelio.Glow.SDK.Fiber.Abstractions;
using Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Services.Glow.Report.v1.API.Internal;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using Welbelio.VFSharp.BlockDevices;
using Welbelio.VFSharp.FileSystems.Orbital;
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
        /// 500 * 1024 * 1024 = 524,288,000 bytes.
        /// </summary>
        [SPChannelMessageHandler(
            IsModifying = false,
            MaxTotalRequestBodySize = 500 * 1024 * 1024
        )]
        public async ValueTask<qSpaceMessages.Service.GetServiceHealth.Response> handle_qSpace_Service_GetServiceHealth(qSpaceMessages.Service.GetServiceHealth.Request req)
        {
            try
            {
                // A null or empty list is a failure, not an empty success.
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

                // Blank names are skipped. Unknown names are dropped without error, and a repeated
                // name yields a repeated entry.
                foreach (var serviceName in req.Services.WhereNotNullOrWhitespace())
                {
                    // A name is reported if it is configured or only has a metrics log. In the
                    // second case serviceInfo is null.
                    if (qSpace.Services.TryGetValue(serviceName, out var serviceInfo) || qSpace.ServiceMetricsLog.ContainsKey(serviceName))
                    {
                        // Services without a metrics log report the all-default sample.
                        QuantumSpaceInfo.MetricsSample sample = new();

                        if (qSpace.ServiceMetricsLog.TryGetValue(serviceName, out var metrics))
                        {
                            // Latest metrics sample of the service
                            sample = metrics.MetricsLog.FrontOrDefault();
                        }

                        eFlags flags = 0;

                        if (qSpace.IsEnabled)
                        {
                            // A service with no configuration entry counts as enabled. The flag is
                            // still set only while the space itself is enabled.
                            if (serviceInfo?.IsEnabled ?? true)
                            {
                                flags |= eFlags.IsEnabled;
                            }
                        }

                        // Looked up per name. Names with no active deployment fall back to the
                        // map's default value.
                        var deploymentHistory = deploymentIds.TryGetOrDefault(serviceName);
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

                return response;
            }
            catch (Exception exc)
            {
                // Permission failures are expected, so they are not asserted. They are reported
                // through IsPermissionDenied instead.
                if (exc is not PermissionDeniedException)
                {
                    DebugEx.Assert(exc, $"Unhandled exception in {nameof(handle_qSpace_Service_GetServiceHealth)}");
                }

                // The inner exception's message is preferred when there is one.
                return new qSpaceMessages.Service.GetServiceHealth.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = exc is PermissionDeniedException,
                    Message = exc.InnerException?.Message ?? exc.Message
                };
            }
        }

        /// <summary>
        /// 100 * 1024 * 1024 = 104,857,600 bytes.
        /// </summary>
        [SPChannelMessageHandler(
            IsModifying = false,
            MaxTotalRequestBodySize = 100 * 1024 * 1024
        )]
        public async ValueTask<qSpaceMessages.Service.List.Response> handle_qSpace_Service_List(qSpaceMessages.Service.List.Request req, CancellationToken cancellationToken)
        {
            try
            {
                var response = new qSpaceMessages.Service.List.Response()
                {
                    IsSuccess = true,
                    Services = []
                };

                // No services means success with an empty list, and no database context is opened.
                if(qSpace.Services.IsNullOrEmpty())
                {
                    return response;
                }

                using dbMasterSchemaContext db = new dbMasterSchemaContext();

                // Async Fetch Metrics Summaries
                var metricsSummaryTask = MetricsManager.MetricsManager.GetServiceMetricsSummaryAsync(qSpace.Id, TimeSpan.FromDays(2), cancellationToken);

                // Async Fetch Deployment Histories
                var deploymentHistoriesTask = Registry.EntityManager.GetActiveServiceDeploymentIdAsync(qSpace.Services.Keys);

                // Async Query SubServices
                var subServicesQueryTask = qSpace
                    .GetAllSubServices(db, true)
                    .AsNoTracking()
                    .ToH2ServiceGroupsAndRegions()
                    .ToListAsync(cancellationToken);

                // All three tasks are started before the first await so they run concurrently.
                // Only the sub-service query uses db, so the context never runs two queries at
                // once.
                var metricsSummaries = await metricsSummaryTask;
                var deploymentHistories = await deploymentHistoriesTask;
                var subServices = await subServicesQueryTask;

                // One descriptor per configured service, in the dictionary's order.
                foreach (var service in qSpace.Services)
                {
                    var h2Service = new qSpaceMessages.Service.List.Response.ServiceDescriptor()
                    {
                        Service = service.Value,
                        DeploymentId = deploymentHistories.TryGetOrDefault(service.Key).Item1
                    };

                    if (req.IncludeLatestSample)
                    {
                        // Null when the service has no summary in the two-day window. Otherwise
                        // the last entry of its summary.
                        h2Service.LatestMetrics = metricsSummaries
                            .TryGetOrDefault(service.Key)?
                            .LastOrDefault();
                    }

                    // First try assign by Annotation
                    var annotatedSubService = subServices
                        .FirstOrDefault(s => service.Value.RuntimeEnvironment?.ServiceAnnotation?.SubServiceIds.Contains(s.SubServiceId) == true);
                    if (annotatedSubService != null)
                    {
                        // Replaces the whole descriptor with the matched sub-service entry. Only
                        // Service is carried over, as a shallow copy made by the with expression;
                        // DeploymentId and LatestMetrics set above are taken from the sub-service
                        // entry instead.
                        h2Service = annotatedSubService with { Service = h2Service.Service with { } };
                    }
                    else
                    {
                        // Try Matching by URLs
                        var publicUrlBaseDomains = service.Value.RuntimeEnvironment?.WebServerMap?.Values
                            ?.Select(w => w.PublicExternalUrl?.TryParseUri()?.Host)
                            .ToArray() ?? [];

                        // Cross join of this service's public external hosts with every
                        // sub-service. A sub-service matches when one of its metadata public URLs
                        // or one of its deployment hosts (external or internal) equals the host,
                        // ignoring case. Metadata URLs are the domain prefixed by each region
                        // value (region "eu" and domain "example.com" give "eu.example.com"), or
                        // the bare domain when there are no regions. Null hosts never match, and
                        // neither do the empty strings used for missing deployment hosts.
                        var matchedSubServices = from publicUrlBaseDomain in publicUrlBaseDomains
                                                 from subService in subServices

                                                 let metadataPublicUrls = subService.Metadata
                                                        .Urls?.PublicUrl?.Domain != null ?
                                                            subService.Metadata.Urls.PublicUrl.Region?.Select(r => $"{r.Value}.{subService.Metadata.Urls.PublicUrl.Domain}") ?? [subService.Metadata.Urls.PublicUrl.Domain]
                                                            : null

                                                 let deploymentUrls = subService.Service
                                                  .RuntimeEnvironment?.WebServerMap == null ?
                                                    null
                                                    : subService.Service.RuntimeEnvironment.WebServerMap.Values
                                                        .SelectMany(w => new string[] { w.PublicExternalUrl?.TryParseUri()?.Host ?? "", w.PublicInternalUrl?.TryParseUri()?.Host ?? "" })

                                                 where  metadataPublicUrls?.Any(d => d.Equals(publicUrlBaseDomain, StringComparison.OrdinalIgnoreCase)) == true ||
                                                        deploymentUrls?.Any(d => d.Equals(publicUrlBaseDomain, StringComparison.OrdinalIgnoreCase)) == true
                                                 select subService with { Service = h2Service.Service with {} };

                        // First match wins: the order is by web server, then by sub-service. With
                        // no match the plain descriptor is kept.
                        h2Service = matchedSubServices.FirstOrDefault() ?? h2Service;
                    }

                    response.Services.Add(h2Service);
                }

                return response;
            }
            catch (Exception exc)
            {
                // Same handling as GetServiceHealth: permission failures are reported, not
                // asserted.
                if (exc is not PermissionDeniedException)
                {
                    DebugEx.Assert(exc);
                }

                return new qSpaceMessages.Service.List.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = exc is PermissionDeniedException,
                    Message = exc.InnerException?.Message ?? exc.Message
                };
            }
        }
    }
}
