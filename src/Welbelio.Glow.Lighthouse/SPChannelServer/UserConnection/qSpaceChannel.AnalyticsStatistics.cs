/*
 * Answers a statistics request for the current qSpace. It first fills in a default time window
 * when the request lacks a start or end date, then asks the metrics manager for computed samples
 * over that window. Each sample is rolled up into per-endpoint, per-module and per-service totals,
 * after an optional case-insensitive filter on service and module names. Display names come from
 * the qSpace's service catalogue where an entry exists, and otherwise from the sample's metadata.
 * The three totals lists are sorted by the chosen metric in the requested direction, each is cut
 * to at most 500 entries, and the lists are returned; any exception becomes an unsuccessful
 * response instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics;

using Welbelio;
using GetStatistics = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {

        /// <summary>
        /// The request object is changed in place: when the dates are missing, the defaults are
        /// stored on req itself, so a caller that reuses the request later sees them.
        /// </summary>
        public async Task<GetStatistics.Response> handle_qSpace_Analytics_GetStatistics(GetStatistics.Request req, CancellationToken cancellationToken)
        {
            try
            {
                long qSpaceId = this.qSpaceId;
                // A null result leaves that level unfiltered; a non-null value keeps only samples
                // whose metadata name matches it, ignoring case.
                string? filter_Srv = req.Service?.TrimOrNull();
                string? filter_Mod = req.Module?.TrimOrNull();
                GetStatistics.Request.StatisticsMetrics selectedMetric = req.SelectedMetric;
                // Both dates must be present for the caller's window to be used; if only one is
                // set, the block below overwrites both.
                bool dateSelected = req.StartDate != null && req.EndDate != null;
                // These start as null but are assigned from the dictionaries before any sorting,
                // so the null-conditional calls further down always run on a real sequence.
                IEnumerable<GetStatistics.Response.StatisticsInfo>? serviceList = null;
                IEnumerable<GetStatistics.Response.StatisticsInfo>? moduleList = null;
                IEnumerable<GetStatistics.Response.StatisticsInfo>? endpointList = null;
                if (!dateSelected)
                {
                    // The defaults are written back into the request, so the later .Value reads
                    // always find both dates set. The end is 30 minutes past now. For min30
                    // the window runs from now-30min to now+30min, one hour wide.
                    req.EndDate = DateTime.UtcNow.AddMinutes(30);
                    // Only the start depends on the period. For example, hour1 gives a window from
                    // now-1h to now+30min, 90 minutes wide, and hour24 gives now-30h to now+30min,
                    // 30.5 hours wide. UtcNow is read separately for the end and the start, so the
                    // two come from slightly different instants.
                    switch (req.AggregationPeriod)
                    {
                        case GetStatistics.AggregationPeriod.min30:
                            req.StartDate = DateTime.UtcNow.AddMinutes(-30);
                            break;
                        case GetStatistics.AggregationPeriod.hour1:
                            req.StartDate = DateTime.UtcNow.AddHours(-1);
                            break;
                        case GetStatistics.AggregationPeriod.hour6:
                            // With this start the hour6 window runs from now-15h to now+30min,
                            // 15.5 hours in total.
                            req.StartDate = DateTime.UtcNow.AddHours(-15);
                            break;
                        case GetStatistics.AggregationPeriod.hour12:
                            req.StartDate = DateTime.UtcNow.AddHours(-20);
                            break;
                        case GetStatistics.AggregationPeriod.hour24:
                            req.StartDate = DateTime.UtcNow.AddHours(-30);
                            break;
                        case GetStatistics.AggregationPeriod.hour48:
                            req.StartDate = DateTime.UtcNow.AddHours(-60);
                            break;
                        // Any period not listed falls back to the same 30-minute start as
                        // min30.
                        default:
                            req.StartDate = DateTime.UtcNow.AddMinutes(-30);
                            break;
                    }
                }

                // The .Value reads cannot fail here, because either both dates were given or both
                // were just set above. Whatever order this call returns, the lists are sorted
                // again after aggregation, so the final order is decided below.
                List<MetricsManager.ComputedStatisticsSample> requestedSamples = await Registry.MetricsManager.ComputeStatistics(qSpaceId, req.StartDate.Value, req.EndDate.Value, selectedMetric, req.DescendingOrdering);

                // All three maps ignore case in their keys, so metadata names that differ only in
                // case are merged into one entry.
                var tempServiceList = new Dictionary<string, GetStatistics.Response.StatisticsInfo>(StringComparer.OrdinalIgnoreCase);
                var tempModuleList = new Dictionary<string, GetStatistics.Response.StatisticsInfo>(StringComparer.OrdinalIgnoreCase);
                var tempEndpointList = new Dictionary<string, GetStatistics.Response.StatisticsInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (var x in requestedSamples)
                {
                    // Metadata is looked up one sample at a time, each awaited in turn, so a
                    // request with many samples makes that many sequential lookups.
                    var metadata = await Registry.MetricsManager.GetMetadata(x.MetadataId, null);
                    if (metadata == null)
                        continue; // Skip if metadata not found

                    // Filters are compared against the raw metadata names, not the catalogue
                    // display names chosen below.
                    if (filter_Srv != null && !string.Equals(filter_Srv, metadata.ServiceName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    if (filter_Mod != null && !string.Equals(filter_Mod, metadata.ModuleName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    // Each lookup passes null as the fallback, and the null-conditional chain
                    // carries a missing service or module down the chain. As a result, an endpoint
                    // whose service is not in the qSpace catalogue gets null for all three
                    // catalogue entries.
                    QuantumSpaceInfo.ServiceInfo svc = qSpace.Services.TryGetOrDefault(metadata.ServiceName, null);
                    QuantumSpaceInfo.ServiceInfo.ModuleInfo mod = svc?.Modules.TryGetOrDefault(metadata.ModuleName, null);
                    QuantumSpaceInfo.ServiceInfo.ModuleInfo.ActionInfo endpoint = mod?.Endpoints.TryGetOrDefault(metadata.EndpointName, null);

                    // Catalogue names are preferred for display; the metadata name is used when
                    // the catalogue has no match.
                    string serviceName = svc?.Name ?? metadata.ServiceName;
                    string moduleName = mod?.Name ?? metadata.ModuleName;
                    string endpointName = endpoint?.Name ?? metadata.EndpointName;

                    // The key joins the raw service, module and endpoint names with ":$:", so the
                    // same endpoint name under different modules or services stays separate; for
                    // example Billing, Invoices and Create give "Billing:$:Invoices:$:Create".
                    string endpointKey = metadata.ServiceName + ":$:" + metadata.ModuleName + ":$:" + metadata.EndpointName;

                    // Create and populate endpoint info and unordered endpoint info lists
                    GetStatistics.Response.StatisticsInfo? endpointInfo = null;
                    // Only the first sample for a key creates the entry and sets its names; later
                    // samples with the same key, even if they differ in case, just add to the
                    // totals and keep the first names.
                    if (!tempEndpointList.TryGetValue(endpointKey, out endpointInfo))
                        tempEndpointList[endpointKey] = endpointInfo = new GetStatistics.Response.StatisticsInfo()
                        {
                            Service = serviceName,
                            Module = moduleName,
                            Endpoint = endpointName,
                        };

                    // Counts are summed across every sample that maps to this endpoint. The two
                    // duration fields are not summed: each is replaced by the result of Merge
                    // between the stored value and the sample's value.
                    endpointInfo.RequestCount += x.RequestCount;
                    endpointInfo.IncomingRequestCount += x.IncomingRequestCount;
                    endpointInfo.RequestDuration = endpointInfo.RequestDuration.Merge(x.RequestDuration, true);
                    endpointInfo.ResponseStatusCodes_000 += x.ResponseStatusCodes_000;
                    endpointInfo.ResponseStatusCodes_2xx += x.ResponseStatusCodes_2xx;
                    endpointInfo.ResponseStatusCodes_4xx += x.ResponseStatusCodes_4xx;
                    endpointInfo.ResponseStatusCodes_5xx += x.ResponseStatusCodes_5xx;
                    endpointInfo.DBQueryDuration = endpointInfo.DBQueryDuration.Merge(x.DBQueryDuration, true);

                    // Create and populate module info and unordered module info lists
                    if (metadata?.ModuleName is not null)
                    {
                        // This block repeats the endpoint accumulation one level up, so a module's
                        // totals cover every sample from all of its endpoints that passed the
                        // filters.
                        GetStatistics.Response.StatisticsInfo? moduleInfo;
                        // Modules are keyed by service and module name, so modules with the same
                        // name in different services keep separate entries.
                        string moduleKey = metadata.ServiceName + ":$:" + metadata.ModuleName;
                        // As with endpoints, the first sample for a module fixes its display
                        // names, and later ones only add to the totals.
                        if (!tempModuleList.TryGetValue(moduleKey, out moduleInfo))
                            tempModuleList[moduleKey] = moduleInfo = new GetStatistics.Response.StatisticsInfo() { Service = serviceName, Module = moduleName };

                        moduleInfo.RequestCount += x.RequestCount;
                        moduleInfo.IncomingRequestCount += x.IncomingRequestCount;
                        moduleInfo.RequestDuration = moduleInfo.RequestDuration.Merge(x.RequestDuration, true);
                        moduleInfo.ResponseStatusCodes_000 += x.ResponseStatusCodes_000;
                        moduleInfo.ResponseStatusCodes_2xx += x.ResponseStatusCodes_2xx;
                        moduleInfo.ResponseStatusCodes_4xx += x.ResponseStatusCodes_4xx;
                        moduleInfo.ResponseStatusCodes_5xx += x.ResponseStatusCodes_5xx;
                        moduleInfo.DBQueryDuration = moduleInfo.DBQueryDuration.Merge(x.DBQueryDuration, true);
                    }

                    // Create and populate service info and unordered service info lists
                    if (metadata?.ServiceName is not null)
                    {
                        // Service totals take in every sample that passed the filters, across all
                        // of that service's modules and endpoints.
                        GetStatistics.Response.StatisticsInfo? serviceInfo;
                        // Services are keyed by the metadata service name alone, still ignoring
                        // case, unlike modules and endpoints, which use composite keys.
                        if (!tempServiceList.TryGetValue(metadata.ServiceName, out serviceInfo))
                            tempServiceList[metadata.ServiceName] = serviceInfo = new GetStatistics.Response.StatisticsInfo() { Service = serviceName };

                        serviceInfo.RequestCount += x.RequestCount;
                        serviceInfo.IncomingRequestCount += x.IncomingRequestCount;
                        serviceInfo.RequestDuration = serviceInfo.RequestDuration.Merge(x.RequestDuration, true);
                        serviceInfo.ResponseStatusCodes_000 += x.ResponseStatusCodes_000;
                        serviceInfo.ResponseStatusCodes_2xx += x.ResponseStatusCodes_2xx;
                        serviceInfo.ResponseStatusCodes_4xx += x.ResponseStatusCodes_4xx;
                        serviceInfo.ResponseStatusCodes_5xx += x.ResponseStatusCodes_5xx;
                        serviceInfo.DBQueryDuration = serviceInfo.DBQueryDuration.Merge(x.DBQueryDuration, true);
                    }
                }

                // Values are views over the dictionaries; the ordering and Take below are deferred
                // LINQ, and they only run when ToList is called in the response.
                serviceList = tempServiceList.Values;
                moduleList = tempModuleList.Values;
                endpointList = tempEndpointList.Values;

                // Order the lists based on the selected ordering criteria
                if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestCount)
                {
                    // The same metric and direction are applied to all three lists. OrderBy and
                    // OrderByDescending are stable sorts, so entries with equal values keep the
                    // order in which the dictionaries enumerate them.
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.RequestCount);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestCount);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestCount);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestCount);
                        moduleList = moduleList?.OrderBy(x => x.RequestCount);
                        endpointList = endpointList?.OrderBy(x => x.RequestCount);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.IncomingRequestCount)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.IncomingRequestCount);
                        moduleList = moduleList?.OrderByDescending(x => x.IncomingRequestCount);
                        endpointList = endpointList?.OrderByDescending(x => x.IncomingRequestCount);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.IncomingRequestCount);
                        moduleList = moduleList?.OrderBy(x => x.IncomingRequestCount);
                        endpointList = endpointList?.OrderBy(x => x.IncomingRequestCount);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestDuration_P0)
                {
                    if (req.DescendingOrdering)
                    {
                        // Duration metrics sort on one percentile field of the merged
                        // RequestDuration, from P0 up to P100.
                        serviceList = serviceList?.OrderByDescending(x => x.RequestDuration.P0);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestDuration.P0);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestDuration.P0);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestDuration.P0);
                        moduleList = moduleList?.OrderBy(x => x.RequestDuration.P0);
                        endpointList = endpointList?.OrderBy(x => x.RequestDuration.P0);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestDuration_P50)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.RequestDuration.P50);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestDuration.P50);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestDuration.P50);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestDuration.P50);
                        moduleList = moduleList?.OrderBy(x => x.RequestDuration.P50);
                        endpointList = endpointList?.OrderBy(x => x.RequestDuration.P50);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestDuration_P75)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.RequestDuration.P75);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestDuration.P75);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestDuration.P75);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestDuration.P75);
                        moduleList = moduleList?.OrderBy(x => x.RequestDuration.P75);
                        endpointList = endpointList?.OrderBy(x => x.RequestDuration.P75);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestDuration_P95)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.RequestDuration.P95);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestDuration.P95);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestDuration.P95);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestDuration.P95);
                        moduleList = moduleList?.OrderBy(x => x.RequestDuration.P95);
                        endpointList = endpointList?.OrderBy(x => x.RequestDuration.P95);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.RequestDuration_P100)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.RequestDuration.P100);
                        moduleList = moduleList?.OrderByDescending(x => x.RequestDuration.P100);
                        endpointList = endpointList?.OrderByDescending(x => x.RequestDuration.P100);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.RequestDuration.P100);
                        moduleList = moduleList?.OrderBy(x => x.RequestDuration.P100);
                        endpointList = endpointList?.OrderBy(x => x.RequestDuration.P100);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.ResponseStatusCodes_000)
                {
                    if (req.DescendingOrdering)
                    {
                        // Status-code metrics sort on the summed count in the matching bucket.
                        serviceList = serviceList?.OrderByDescending(x => x.ResponseStatusCodes_000);
                        moduleList = moduleList?.OrderByDescending(x => x.ResponseStatusCodes_000);
                        endpointList = endpointList?.OrderByDescending(x => x.ResponseStatusCodes_000);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.ResponseStatusCodes_000);
                        moduleList = moduleList?.OrderBy(x => x.ResponseStatusCodes_000);
                        endpointList = endpointList?.OrderBy(x => x.ResponseStatusCodes_000);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.ResponseStatusCodes_2xx)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.ResponseStatusCodes_2xx);
                        moduleList = moduleList?.OrderByDescending(x => x.ResponseStatusCodes_2xx);
                        endpointList = endpointList?.OrderByDescending(x => x.ResponseStatusCodes_2xx);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.ResponseStatusCodes_2xx);
                        moduleList = moduleList?.OrderBy(x => x.ResponseStatusCodes_2xx);
                        endpointList = endpointList?.OrderBy(x => x.ResponseStatusCodes_2xx);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.ResponseStatusCodes_4xx)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.ResponseStatusCodes_4xx);
                        moduleList = moduleList?.OrderByDescending(x => x.ResponseStatusCodes_4xx);
                        endpointList = endpointList?.OrderByDescending(x => x.ResponseStatusCodes_4xx);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.ResponseStatusCodes_4xx);
                        moduleList = moduleList?.OrderBy(x => x.ResponseStatusCodes_4xx);
                        endpointList = endpointList?.OrderBy(x => x.ResponseStatusCodes_4xx);
                    }
                }
                else if (selectedMetric == GetStatistics.Request.StatisticsMetrics.ResponseStatusCodes_5xx)
                {
                    if (req.DescendingOrdering)
                    {
                        serviceList = serviceList?.OrderByDescending(x => x.ResponseStatusCodes_5xx);
                        moduleList = moduleList?.OrderByDescending(x => x.ResponseStatusCodes_5xx);
                        endpointList = endpointList?.OrderByDescending(x => x.ResponseStatusCodes_5xx);
                    }
                    else
                    {
                        serviceList = serviceList?.OrderBy(x => x.ResponseStatusCodes_5xx);
                        moduleList = moduleList?.OrderBy(x => x.ResponseStatusCodes_5xx);
                        endpointList = endpointList?.OrderBy(x => x.ResponseStatusCodes_5xx);
                    }
                }
                else
                {
                    // A metric with no branch above ends up in the catch block, which returns an
                    // unsuccessful response with this message rather than letting the exception
                    // out.
                    throw new Exception("Unknown metric specified");
                }

                // Apply the max results limit.
                serviceList = serviceList?.Take(req.MaxResults.Clamp(0, 500));
                // Each list is cut on its own, after sorting, so the response holds the top N of
                // each level. MaxResults is clamped first: for example 1000 becomes 500, and a
                // negative value becomes 0, which returns empty lists.
                moduleList = moduleList?.Take(req.MaxResults.Clamp(0, 500));
                endpointList = endpointList?.Take(req.MaxResults.Clamp(0, 500));

                // ToList runs the deferred sort and Take here, so the response holds fixed lists
                // rather than live views over the dictionaries.
                return new GetStatistics.Response()
                {
                    IsSuccess = true,
                    Services = serviceList?.ToList(),
                    Modules = moduleList?.ToList(),
                    Endpoints = endpointList?.ToList()
                };
            }
            catch (Exception ex)
            {
                // A permission failure is treated as an expected outcome and is not passed to
                // DebugEx.Assert; every other exception is.
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");

                // The message comes from the inner exception when there is one, so a wrapped
                // failure reports its underlying cause. IsPermissionDenied lets the caller tell a
                // refusal apart from other errors.
                return new GetStatistics.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message,
                };
            }
        }
    }
}
