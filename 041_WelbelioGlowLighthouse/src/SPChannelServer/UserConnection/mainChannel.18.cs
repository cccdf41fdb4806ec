using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Configure = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
        /// <summary>
        /// Handles the Configure.Security.Update request and updates the security configuration settings of the system.
        /// </summary>
        /// <param name="req">The request containing the updated security configuration settings, including access-related properties.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A task representing the asynchronous operation, with a response indicating the success or failure of the update operation.</returns>
        private async Task<Configure.Security.Update.Response> handle_Configure_Security_Update(
            Configure.Security.Update.Request req,
            CancellationToken cancellationToken = default
        )
        {
            try
            {
                var configs = Registry.Configs;
                var runtime = Registry.RuntimeConfigs;
                // Non-admins are refused before anything is written, so a denied request changes
                // neither the saved nor the in-memory settings.
                if (!user.IsAdmin)
                    return new Configure.Security.Update.Response()
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation",
                    };

                // The setting is saved before the in-memory config changes, so if Save throws, the
                // running config keeps its old value and the caller gets the exception message.
                runtime.Set("Security:AcceptOnlyLocalhostPrism", req.AcceptOnlyLocalhostPrism);
                runtime.Save();

                // Security may be unset in the loaded config; the assignment below needs an
                // instance to write into.
                if (Registry.Configs.Security == null)
                {
                    Registry.Configs.Security = new Configs.SecurityInfo();
                }
                configs.Security.AcceptOnlyLocalhostPrism = req.AcceptOnlyLocalhostPrism;

                return new Configure.Security.Update.Response() { IsSuccess = true };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new Configure.Security.Update.Response() { IsSuccess = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Handles the configuration update for the WebUI settings based on the incoming request.
        /// </summary>
        /// <param name="req">The request containing the updated WebUI configuration settings.</param>
        /// <param name="cancellationToken">A token to monitor for operation cancellation.</param>
        /// <returns>A task representing the asynchronous operation, providing a response indicating the success or failure of the WebUI configuration update.</returns>
        private async Task<Configure.WebUI.Update.Response> handle_Configure_WebUI_Update(
            Configure.WebUI.Update.Request req,
            CancellationToken cancellationToken = default
        )
        {
            try
            {
                var configs = Registry.Configs;
                var runtime = Registry.RuntimeConfigs;
                if (!user.IsAdmin)
                    return new Configure.WebUI.Update.Response()
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation",
                    };


                // All six values are set before a single Save, and only then is the in-memory
                // config touched. A throwing Save leaves the running WebUI settings unchanged.
                runtime.Set("WebUI:IsEnabled", req.IsEnabled);
                // A missing port list is stored as null here, while the in-memory config below
                // falls back to 15001 and 15002.
                runtime.Set("WebUI:HttpPort", req.HttpPort?.ToArray());
                runtime.Set("WebUI:HttpsPort", req.HttpsPort?.ToArray());
                runtime.Set("WebUI:AllowedIPs", req.AllowedIPs?.ToArray());
                runtime.Set("WebUI:RedirectToHTTPS", req.RedirectToHTTPS);
                runtime.Set("WebUI:SystemCertificateName", req.SystemCertificateName);
                runtime.Save();


                if (Registry.Configs.WebUI == null)
                {
                    Registry.Configs.WebUI = new Configs.WebUIInfo();
                }
                configs.WebUI.IsEnabled = req.IsEnabled;
                // These fallbacks apply only in memory; the saved setting holds whatever the
                // request sent, including null.
                configs.WebUI.HttpPort = req.HttpPort ?? [15001];
                configs.WebUI.HttpsPort = req.HttpsPort ?? [15002];
                // AllowedIPs is copied as given, with no fallback, so null stays null.
                configs.WebUI.AllowedIPs = req.AllowedIPs;
                configs.WebUI.RedirectToHTTPS = req.RedirectToHTTPS;
                configs.WebUI.SystemCertificateName = req.SystemCertificateName;

                return new Configure.WebUI.Update.Response() { IsSuccess = true };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new Configure.WebUI.Update.Response() { IsSuccess = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Retrieves a list of entities based on the specified request criteria, including optional metrics data.
        /// </summary>
        /// <param name="req">The request object containing criteria for filtering and sorting entities, along with optional metrics settings.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the task to complete.</param>
        /// <returns>A response containing a list of entities and their descriptors.</returns>
        private async Task<GetEntities.Response> handle_GetEntities(
            GetEntities.Request req,
            CancellationToken cancellationToken = default
        )
        {
            try
            {
                var response = new GetEntities.Response();

                // A single context serves every query in the loop and is disposed when the method
                // returns. EF Core allows only one operation at a time on a context, so the metric
                // queries are awaited one after another.
                await using var dbCtx = dbMasterSchemaContext.Create();
                var timespan = new TimespanEx(req.Timespan, req.Step)
                {
                    TimeZoneOffsetInSeconds = (int)req.TimeZoneOffset.TotalSeconds,
                };

                var metricsInSeconds = timespan.PeriodsIn24Hours;

                var entities = await dbCtx.PrismListeningPorts.cacheTableAsync();

                foreach (var entity in entities)
                {
                    var d = new GetEntities.EntityDescriptor()
                    {
                        Id = entity.Id,
                        Name = entity.Name,
                        Protocol = entity.Protocol,
                    };

                    // When this is zero or less, the entity is listed with only Id, Name and
                    // Protocol and all metric fields stay unset.
                    if (metricsInSeconds > 0)
                    {
                        d.NumberOfConnections = await dbCtx.PrismHistory_ListeningPortConnectionInfo_30s.GetMetricsData(
                            entity.Id,
                            req.Timespan,
                            req.Step,
                            (interval, startTime, endTime) =>
                                $"PrismHistory_ListeningPortConnectionInfo_{metricsInSeconds}_{interval}s"
                        );

                        d.NumberOfConnectionsComputed = MetricsManager.Computer.ComputeMetricsSample(
                            d.NumberOfConnections,
                            req.Timespan,
                            req.Step
                        );

                        d.NumberOfHttpRequests = await dbCtx.PrismHistory_ListeningPortHttpRequests_30s.GetMetricsData(
                            entity.Id,
                            req.Timespan,
                            req.Step,
                            (interval, startTime, endTime) =>
                                $"PrismHistory_ListeningPortHttpRequests_{metricsInSeconds}_{interval}s"
                        );

                        d.NumberOfHttpRequestsComputed = MetricsManager.Computer.ComputeMetricsSample(
                            d.NumberOfHttpRequests,
                            req.Timespan,
                            req.Step
                        );

                        Task<Dictionary<string, List<GetEntities.ServiceMetricsData>>?> getMetricsDataFromServicesTask =
                            getServicesMetricsData(entity.Id, req.Timespan, req.Step);

                        // The task is awaited first, so reading Result below does not block.
                        await getMetricsDataFromServicesTask;

                        d.ServicesData = getMetricsDataFromServicesTask.Result;


                        var meanUsageTasks = new List<Task<TimeSpan>>();
                        // With no services data, no CPU tasks run and AverageCpuTime ends up
                        // empty.
                        if (d.ServicesData != null)
                            foreach (var data in d.ServicesData)
                            {
                                foreach (var sm in data.Value)
                                {
                                    meanUsageTasks.Add(sm.ComputeMeanCpuTime(req.Timespan, req.Step));
                                }
                            }

                        await Task.WhenAll(meanUsageTasks);

                        // Zero means are dropped, so this list can be shorter than the number of
                        // services. Its order follows the dictionary enumeration.
                        d.AverageCpuTime = meanUsageTasks
                            .Where(p => p.Result != TimeSpan.Zero)
                            .Select(p => p.Result)
                            .ToList();
                    }

                    response.Entities.Add(d);
                }

                return response;
            }
            catch (Exception ex)
            {
                // Any failure discards the entities gathered so far and returns only the error
                // code and message.
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new GetEntities.Response() { Code = ex.HResult, Message = ex.Message };
            }
        }
    }
}
