/*
 * Handles management requests for one quantum space's roles, jobs, IP filters and users arriving
 * on this channel connection. Each handler awaits CheckPermission with its own permission
 * constant, opens a master database context for the request, filters rows by the connection's
 * qSpaceId, and maps the results into response messages. Every handler uses the same catch
 * pattern: a PermissionDeniedException becomes a failed response with IsPermissionDenied set, and
 * any other exception is also passed to DebugEx.Assert. Job deletion also removes run logs from
 * the separate logging database, and IP filter deletion broadcasts domain updates after the row is
 * gone.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using static Welbelio.Glow.Lighthouse.Helpers;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Jobs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using IPFiltering = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering;
using Users = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    #region Roles

    /// <summary>
    /// Deletes the role whose id matches the request, but only within the connection's space. An id
    /// from another space, or one that does not exist, deletes zero rows and still returns
    /// IsSuccess true.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Response> handle_qSpace_Manage_Roles_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // Runs before any database context is opened, so a refused caller reaches the catch
            // without touching data.
            await CheckPermission(ManagementRolesPermissions.Delete);

            var reqKeyId = req.Id;
            // This local shadows the field of the same name, so the delete lambda below captures
            // this value.
            long qSpaceId = this.qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // ExecuteDeleteAsync sends one set-based DELETE straight to the database when awaited
            // and does not go through the change tracker.
            await db.QuantumSpaceRoles.Where(k => k.QuantumSpaceId == qSpaceId && k.Id == reqKeyId).ExecuteDeleteAsync();

            await db.SaveChangesAsync();

            return new()
            {
                IsSuccess = true
            };
        }
        catch (Exception ex)
        {
            // The catch treats permission refusals as an expected outcome, so only other
            // exceptions are asserted.
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            // Message prefers the inner exception's text when there is one, for example a database
            // error wrapped by an outer exception, and otherwise uses the exception's own message.
            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
    #endregion

    #region Jobs
    /// <summary>
    /// Returns every job of the connection's space, ordered by Id. The result is an empty list when
    /// the space has none.
    /// </summary>
    public async Task<Jobs.List.Response> handle_qSpace_Manage_Jobs_List(Jobs.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementJobPermissions.List);

            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // The Select projection is translated into the query, so only the listed columns are
            // read. Metadata is left out here and is returned only by the View handler.
            List<Jobs.List.Response.Job> jobs = await db.Jobs.AsNoTracking().Where(k => k.QuantumSpaceId == _qSpaceId).OrderBy(k => k.Id).Select(k => new Jobs.List.Response.Job()
            {
                Id = k.Id,
                Name = k.Name,
                Description = k.Description,
                IsEnabled = k.IsEnabled,
                IsRunning = k.IsRunning,
                Category = k.Category,
                SubCategory = k.SubCategory,
                Flags = k.Flags,
                CronExpression = k.CronExpression,

                CreatedAt = k.CreatedDate,
                EditAt = k.EditDate
            }).ToListAsync();

            return new()
            {
                IsSuccess = true,
                Jobs = jobs
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Returns one job of the space, plus its run history when the request asks for it.
    /// </summary>
    public async Task<Jobs.View.Response> handle_qSpace_Manage_Jobs_View(Jobs.View.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementJobPermissions.View);

            var _qSpaceId = qSpaceId;
            await using var db = Registry.DB_Master.GetDB();

            var jobId = req.Id;
            var includeLogs = req.IncludeLogs;

            // If the job is missing or belongs to another space, the throw lands in the outer
            // catch. The response then carries Message "Job not found" with IsPermissionDenied
            // false, and the exception is also asserted.
            var job = await db.Jobs.AsNoTracking().Where(k => k.QuantumSpaceId == _qSpaceId && k.Id == jobId).FirstOrDefaultAsync()
                ?? throw new Exception("Job not found");

            // Stays null when logs are not requested, so the caller can tell "not asked" apart
            // from an empty history.
            List<Jobs.View.Response.LogEntry>? logs = null;

            if (includeLogs)
            {
                // Run logs live in a separate logging database, so they need their own context,
                // disposed at the end of this block.
                await using var dbLogs = Registry.DB_Logging.GetDB();

                // Sorting newest first before Take keeps the 1000 most recent runs. For example, a
                // job with 1500 runs returns its latest 1000, and the oldest 500 are left out.
                logs = await dbLogs.JobRunLogs.AsNoTracking().Where(j => j.QuantumSpaceId == qSpaceId && j.JobId == jobId).OrderByDescending(J => J.StartedTicks).Select(J => new Jobs.View.Response.LogEntry()
                {
                    Started = J.Started,
                    Duration = J.Duration,
                    ResultCode = J.ResultCode,
                    ResultMessage = J.ResultMessage,
                    ResultData = J.ResultData,
                    ResultException = J.ResultException
                }).Take(1000).ToListAsync();
            }

            return new()
            {
                IsSuccess = true,

                Id = job.Id,
                Name = job.Name,
                Description = job.Description,
                IsEnabled = job.IsEnabled,
                IsRunning = job.IsRunning,
                Category = job.Category,
                SubCategory = job.SubCategory,
                Flags = job.Flags,
                Metadata = job.Metadata,
                CronExpression = job.CronExpression,

                CreatedAt = job.CreatedDate,
                EditAt = job.EditDate,

                Logs = logs
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Deletes a job of the space and then its run logs. Only a failure before or during the job
    /// delete turns the response into a failure.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete.Response> handle_qSpace_Manage_Jobs_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementJobPermissions.Delete);

            var reqKeyId = req.Id;
            long qSpaceId = this.qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // An id outside this space matches no row, so nothing is deleted and the handler
            // continues to the log cleanup and success.
            await db.Jobs.Where(k => k.QuantumSpaceId == qSpaceId && k.Id == reqKeyId).ExecuteDeleteAsync();
            await db.SaveChangesAsync();

            // Log cleanup has its own try because the job row is already gone at this point. A
            // logging database failure is only asserted, the logs stay behind, and the caller
            // still gets IsSuccess true.
            try
            {
                await using var dbLog = Registry.DB_Logging.GetDB();
                // This runs against a different database from the job delete, so no transaction in
                // this code spans the two deletes.
                await dbLog.JobRunLogs.Where(k => k.QuantumSpaceId == qSpaceId && k.JobId == reqKeyId).ExecuteDeleteAsync();
                await dbLog.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Failed to delete logs for job {reqKeyId}");
            }

            return new()
            {
                IsSuccess = true
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
    #endregion

    #region IP Filtering
    /// <summary>
    /// Returns every IP filter of the space, ordered by Id.
    /// </summary>
    public async Task<IPFiltering.List.Response> handle_qSpace_Manage_IPFiltering_List(IPFiltering.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementIPFilteringPermissions.List);

            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // The stored DenyList and ExcludeList columns are exposed under the response names
            // DenyIPs and ExcludeIPs.
            List<IPFiltering.List.Response.Filter> filters = await db.IPFilters.AsNoTracking().Where(k => k.QuantumSpaceId == _qSpaceId).OrderBy(k => k.Id).Select(k => new IPFiltering.List.Response.Filter()
            {
                Id = k.Id,
                Name = k.Name,
                Description = k.Description,
                IsEnabled = k.IsEnabled,

                DenyIPs = k.DenyList,
                ExcludeIPs = k.ExcludeList,
            }).ToListAsync();

            return new()
            {
                IsSuccess = true,
                Filters = filters
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Returns one IP filter of the space with the same fields as the list.
    /// </summary>
    public async Task<IPFiltering.View.Response> handle_qSpace_Manage_IPFiltering_View(IPFiltering.View.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementIPFilteringPermissions.View);

            var _qSpaceId = qSpaceId;
            await using var db = Registry.DB_Master.GetDB();

            var filterId = req.Id;

            // A missing filter, or one from another space, becomes a failed response with Message
            // "Filter not found".
            var filter = await db.IPFilters.AsNoTracking().Where(k => k.QuantumSpaceId == _qSpaceId && k.Id == filterId).FirstOrDefaultAsync()
                ?? throw new Exception("Filter not found");

            return new()
            {
                IsSuccess = true,

                Id = filter.Id,
                Name = filter.Name,
                Description = filter.Description,
                IsEnabled = filter.IsEnabled,

                DenyIPs = filter.DenyList,
                ExcludeIPs = filter.ExcludeList,
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Deletes an IP filter of the space and then broadcasts the space's domain updates.
    /// </summary>
    public async Task<IPFiltering.Delete.Response> handle_qSpace_Manage_IPFiltering_Delete(IPFiltering.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementIPFilteringPermissions.Delete);

            var reqKeyId = req.Id;
            long qSpaceId = this.qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // The broadcast below runs only after this delete and the save have completed, so it
            // happens after the row is removed.
            await db.IPFilters.Where(k => k.QuantumSpaceId == qSpaceId && k.Id == reqKeyId).ExecuteDeleteAsync();
            await db.SaveChangesAsync();

            // broadcast changes (as AddEdit does), so Prism drops the deleted rule
            try { await Helpers.broadcastQspaceDomainUpdates(qSpaceId); }
            catch (Exception ex) { DebugEx.Assert(ex, "Failed to broadcast domain updates", false); }

            return new()
            {
                IsSuccess = true
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
    #endregion

    #region Users
    /// <summary>
    /// Lists the users holding at least one role in this space, each with those roles. A user with
    /// no role in the space does not appear.
    /// </summary>
    public async Task<Users.List.Response> handle_qSpace_Manage_Users_List(Users.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementUsersPermissions.List);

            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // Starting from user-role links whose role belongs to the space, grouping by UserId
            // produces one entry per user. Name and Username come from the first link, and every
            // link in a group points to the same user. Roles gets one item per link: for example,
            // user 7 with links to roles 2 and 5 gives one entry with Id 7 and two roles.
            List<Users.List.Response.User> users = await db.QuantumSpaceUserRoles.Where(k => k.Role.QuantumSpaceId == _qSpaceId)
                .OrderBy(k => k.Id)
                .GroupBy(k => k.UserId)
                .Select(k => new Users.List.Response.User
                {
                    Id = k.Key,
                    Name = k.FirstOrDefault()!.User.Name,
                    Username = k.FirstOrDefault()!.User.Username,
                    Roles = k.Select(r => new Users.List.Response.User.RoleInfo
                    {
                        Id = r.RoleId,
                        Name = r.Role.Name
                    }).ToList()
                }).ToListAsync();

            return new()
            {
                IsSuccess = true,
                Users = users
            };
        }
        catch (Exception ex)
        {
            if (ex is PermissionDeniedException == false)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
    #endregion
}
