/*
 * Serves the qSpace logs list request. After a permission check it loads the caller's saved ray
 * ids, optionally narrows the info and warning ray sets to them, and applies every request filter
 * through FilterLogRaysAsync. The filtered info rays are sorted by SortLogRays, paged, loaded with
 * their related tag, entry, exit and app-user data, and mapped through LogListContext.MapToLogRay.
 * At the same time a capped count runs over the filtered warnings query. Any exception becomes a
 * failure response rather than propagating.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response> handle_qSpace_Logs_List(API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // If this throws PermissionDeniedException, the catch block turns it into a
                // response with IsPermissionDenied set and skips the assertion.
                await CheckPermission(LogsPermissions.View);

                long userId = User.Id;
                long qSpaceId = this.qSpaceId;
                // Separate contexts are opened because EF Core does not allow concurrent
                // operations on one DbContext, and the page query and the warnings count are in
                // flight together further down.
                await using var loggDb = Registry.DB_Master.GetDB();
                await using var loggingCtx_Info = Registry.DB_Logging.GetDB();
                await using var loggingCtx_Warnings = Registry.DB_Logging.GetDB();
                await using var loggingCtx_Errors = Registry.DB_Logging.GetDB();
                // Without a slot there are no per-slot log tables to query, so the request fails
                // before any logging query runs.
                if (qSpace.SlotId == null)
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response() { IsSuccess = false, Message = "No logging slot assigned to qspace" };

                var slotId = qSpace.SlotId.Value;
                var LogRays_Info = loggingCtx_Info.GetLogRays(slotId);
                var LogRays_Warnings = loggingCtx_Warnings.GetLogRays(slotId);
                // GetLogRays can yield null for the slot, which is reported with the same message
                // as a missing slot.
                if (LogRays_Info == null || LogRays_Warnings == null)
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response() { IsSuccess = false, Message = "No logging slot assigned to qspace" };

                // The query is marked Cacheable for the second-level cache interceptor. The ids
                // become a HashSet so both the optional filter below and the per-row saved flag in
                // MapToLogRay can test membership.
                var userSavedLogsQuery = loggDb.QuantumSpaceUserSavedRayLogs.Where(l => l.QuantumSpaceId == qSpaceId && l.UserId == userId).Select(l => l.RayId).Cacheable();
                var _savedLogs = await userSavedLogsQuery.ToListAsync();
                var savedLogs = _savedLogs.ToHashSet();

                //filter by saved rays if requested to return saved ones
                if (req.LoadSavedLogs)
                {
                    LogRays_Info = LogRays_Info.Where(r => savedLogs.Contains(r.RayId));
                    LogRays_Warnings = LogRays_Warnings.Where(r => savedLogs.Contains(r.RayId));
                }

                // This is the Skip offset, not a page number: page 3 with ResultsPerPage 20 clamps
                // to 50 rows per page and gives an offset of 150, and ResultsPerPage 9000 is
                // clamped to 5000.
                var result = req.Pagination_Page * Math.Clamp(req.Pagination_ResultsPerPage, 50, 5000);
                int page = result.ClampFloor(0);
                int pageSize = Math.Clamp(req.Pagination_ResultsPerPage, 50, 5000);
                var sortingRule = req.SortingRule;
                string rayId = req.Filter_RayId?.TrimOrNull();
                string rayTag = req.Filter_RayTag?.TrimOrNull();
                var entryMethod = req.Filter_EntryMethod;
                string sourceIP = req.Filter_SourceIP?.TrimOrNull();
                string clientId = req.filter_ClientId?.TrimOrNull();
                var deploymentId = req.Filter_DeploymentId;
                var timestampFrom = req.Filter_TimestampFrom;
                var timestampTo = req.Filter_TimestampTo;
                var minimumLogLevel = req.Filter_Minimum_LogLevel;
                var maximumLogLevel = req.Filter_Maximum_LogLevel;

                string serviceName = req.Filter_ServiceName?.TrimOrNull();
                string moduleName = req.Filter_ModuleName?.TrimOrNull();
                string actionName = req.Filter_ActionName?.TrimOrNull();
                string category = req.Filter_Category?.TrimOrNull();
                string logMessage = req.Filter_LogMessage?.TrimOrNull();
                string appUserId = req.Filter_AppUserId?.TrimOrNull();
                string appUserName = req.Filter_AppUserName?.TrimOrNull();
                string appUserEmail = req.Filter_AppUserEmail?.TrimOrNull();
                var properties = req.Filter_Properties;

                // If service+module+action are non-empty and not containing '*', do quick-lookup lookup
                long? sourceStringRouteLookupId = null;
                // Only when service, module and action are all given without a '*' wildcard is the
                // lowercased "service/module/action" key hashed into two hash codes and matched
                // against StringsRouteLookup. Otherwise sourceStringRouteLookupId stays null.
                if (!string.IsNullOrEmpty(serviceName) && !serviceName.Contains('*') && !string.IsNullOrEmpty(moduleName) && !moduleName.Contains('*') && !string.IsNullOrEmpty(actionName) && !actionName.Contains('*'))
                {
                    string _sourceKey = $"{serviceName}/{moduleName}/{actionName}".ToLowerInvariant();
                    var skey = LogDBWriter.ComputeStringKey(_sourceKey);
                    sourceStringRouteLookupId = await loggingCtx_Info.StringsRouteLookup.AsNoTracking().Where(p => p.Hashcode1 == skey.HashCode1 && p.Hashcode2 == skey.HashCode2).Select(p => p.Id).FirstOrDefaultAsync();
                }

                // Both ray sets get identical criteria, and each is filtered against the entry and
                // property tables taken from its own context for the same slot.
                var fullList_Info = await FilterLogRaysAsync(false, LogRays_Info, rayId, rayTag, entryMethod, sourceIP, clientId, deploymentId, timestampFrom, timestampTo, minimumLogLevel, maximumLogLevel, serviceName, moduleName, actionName, category, logMessage, appUserId, appUserName, appUserEmail, sourceStringRouteLookupId, properties, loggingCtx_Info.GetLogEntries(slotId)!, loggingCtx_Info.GetLogEntriesProperties(slotId)!);
                var fullListQuery_Warnings = await FilterLogRaysAsync(true, LogRays_Warnings, rayId, rayTag, entryMethod, sourceIP, clientId, deploymentId, timestampFrom, timestampTo, minimumLogLevel, maximumLogLevel, serviceName, moduleName, actionName, category, logMessage, appUserId, appUserName, appUserEmail, sourceStringRouteLookupId, properties, loggingCtx_Warnings.GetLogEntries(slotId)!, loggingCtx_Warnings.GetLogEntriesProperties(slotId)!);

                var logRaysSorted = SortLogRays(fullList_Info, sortingRule);
                // Skip takes the precomputed offset directly, so it must not be multiplied again
                // by pageSize.
                var logRaysPagination = logRaysSorted.Skip(page).Take(pageSize);

                // The Includes load the related rows for each paged ray. AsSplitQuery has EF Core
                // fetch them in separate SQL queries instead of one wide join.
                var queryPagination = logRaysPagination
                                        .Include(l => l.Tag)
                                        .Include(l => l.Entry_Protocol)
                                        .Include(l => l.Entry_Resource)
                                        .Include(l => l.Exit_Result)
                                        .Include(l => l.App_UserId)
                                        .Include(l => l.App_UserName)
                                        .Include(l => l.App_UserEmail)
                                        .Select(g => new _logListResults()
                                        {
                                            Ray = g,
                                            TimestampTicks = g.TimestampTicks,
                                            LogLevel = (Microsoft.Extensions.Logging.LogLevel)g.LogLevel,
                                            Count = g.LogEntriesCount
                                        })
                                        .AsSplitQuery();

                // The task is started but not awaited, so the count below can run while this query
                // executes on its own context.
                var resultsAsync = queryPagination.ToListAsync(cancellationToken);

                //execute counters await later
                var counterTask = fullListQuery_Warnings.Take(10000).CountAsync(cancellationToken);

                //get and await results
                var results = await resultsAsync;

                var counter = await counterTask;

                if (results == null)
                {
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response() { IsSuccess = false, Message = "Could not find service group" };
                }
                else
                {
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response()
                    {
                        IsSuccess = true,
                        TotalFilteredRecordCount = counter,
                        LogRays = results.Select(new LogListContext { _qSpaceId = qSpaceId, _userId = userId, savedLogs = savedLogs }.MapToLogRay).ToList()
                    };
                }

            }
            catch (Exception ex)
            {
                // Permission denials are expected outcomes and are not asserted, while any other
                // exception triggers the debug assertion.
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception", false);
                // The inner exception's message is preferred when present, for example a database
                // error wrapped by EF Core.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Response() { IsSuccess = false, IsPermissionDenied = ex is PermissionDeniedException, Message = ex.InnerException?.Message ?? ex.Message };
            }
        }
    }
}
