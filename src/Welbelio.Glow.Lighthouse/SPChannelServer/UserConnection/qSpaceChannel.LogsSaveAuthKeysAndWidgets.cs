/*
 * Serves one qSpace's requests over a user connection. It saves and unsaves log rays, streams
 * hologram deployment files, lists and deletes service auth keys, builds maintenance-cookie tokens
 * and gathers app widget statistics. Each handler runs a permission check before touching data,
 * except GetWidgetData, which has no check. It then opens its own database context from Registry
 * and reads the current qSpace, its id and the user from the channel instance. Most handlers turn
 * exceptions into a response with IsSuccess false. The hologram handler rethrows instead.
 * Permission failures are flagged rather than sent to DebugEx.Assert.
 */
using System.Collections.Frozen;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Welbelio.Cryptography.Asymmetric;
using static Welbelio.Cryptography.Symmetric;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel.Channels;
using App = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using GetHologramServiceFile = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologramServiceFile;
using Logs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Manage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    public async Task<Logs.Save.Response> handle_qSpace_Logs_Save(Logs.Save.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.View);

            // The ids are copied into locals so the query lambdas capture plain values rather than
            // the channel instance, and EF can send them as query parameters.
            var _qSpaceId = qSpaceId;
            var userId    = User.Id;
            // The ray id is trimmed and lowercased before it is stored or used to match saved
            // rows, so " AbC " and "abc" address the same saved entry.
            var rayId     = req.RayId?.Trim()?.ToLowerInvariant();

            await using var db = Registry.DB_Master.GetDB();

            if (req.Unsave)
            {
                var delete = db.QuantumSpaceUserSavedRayLogs.Where(e => e.QuantumSpaceId == _qSpaceId && e.UserId == userId && e.RayId == rayId);
                // ExecuteDeleteAsync runs the DELETE at once without loading entities, so no
                // SaveChangesAsync follows. Deleting a ray that was never saved removes zero rows
                // and still reports success.
                await delete.ExecuteDeleteAsync();
            }
            else
            {
                await using var logdb = Registry.DB_Logging.GetDB();

                var     slotId = qSpace.SlotId!.Value;
                var     rays   = logdb.GetLogRays(slotId);

                // The existence check runs against the logging database for this qSpace's slot,
                // and it uses req.RayId as sent rather than the normalized rayId.
                if (!await rays.AnyAsync(r => r.RayId == req.RayId))
                {
                    // A ray that is not found yields success with nothing stored, so the caller
                    // cannot tell this case from a real save.
                    return new()
                    {
                        IsSuccess = true
                    };
                }

                // This code does not check whether the user already saved this ray before adding
                // the row.
                db.Add(new QuantumSpaceUserSavedRayLog
                {
                    QuantumSpaceId = _qSpaceId,
                    UserId         = userId,
                    RayId          = rayId!
                });

                await db.SaveChangesAsync();
            }

            // Cleanup is started without awaiting, so the response does not wait for it and this
            // method never observes its exceptions. It runs after both save and unsave, but not
            // after the early return for an unknown ray.
            _ = Task.Run(() => Helpers.CleanupUserSavedLogsForQspace(qSpace));

            return new()
            {
                IsSuccess = true
            };
        }
        catch (Exception ex)
        {
            // A denied permission is an expected outcome, so only other exceptions reach
            // DebugEx.Assert. Both kinds still produce a failure response.
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess         = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message           = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    private async Task<Stream> handle_qSpace_GetHologramServiceFile(GetHologramServiceFile.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(HologramPermissions.ViewCurrent);

            var baseDirectory = Registry.GetDirectory_DeploymentFiles(qSpace.Id);
            // The hash is passed through FilterCharacterSet with Extensions.AlphaNumeric and then
            // TrimOrNull. The result becomes the file name inside the qSpace's deployment
            // directory. A null result, from a missing hash or nothing left after filtering,
            // rejects the request.
            var filename      = req.FileHash?.FilterCharacterSet(Extensions.AlphaNumeric)?.TrimOrNull();
            if (filename is null)
            {
                throw new Exception("Invalid filename");
            }

            // Every deployment file is looked up by its filtered hash plus the ".dat" suffix.
            var fullPath = Path.Combine(baseDirectory, filename + ".dat");
            if (!File.Exists(fullPath))
            {
                throw new Exception("File not found");
            }

            // The stream is opened read-only with FileShare.Read, so other readers can use the
            // file at the same time. The caller owns the stream and must dispose it.
            return new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
        catch (Exception ex) when (ex is not PermissionDeniedException)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            throw;
        }
    }

    public async Task<Manage.ServiceAuthKey.List.Response> handle_qSpace_Manage_ServiceAuthKey_List(Manage.ServiceAuthKey.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ServicePermissions.ServiceAuthKeys_View);

            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // Seeing key material needs a second permission. Any exception from that check, not
            // only a denial, leaves viewKey false, so the listing still succeeds with Key set to
            // null.
            var viewKey = false;
            try
            {
                await CheckPermission(ServicePermissions.ServiceAuthKeys_ViewKey);
                viewKey = true;
            }
            catch
            {
            }

            return new()
            {
                IsSuccess = true,
                AuthKeys = await db.ServiceAuthKeys.Where(k => k.QuantumSpaceId == _qSpaceId).OrderBy(k => k.Id).Select(k => new Manage.ServiceAuthKey.List.Response.AuthKey
                {
                    Id          = k.Id,
                    KeyName     = k.Name,
                    Comment     = k.Comment,
                    ServiceName = k.ServiceName,
                    CreatedAt   = k.CreatedAt,
                    Key         = viewKey ? k.SerializedKey : null
                }).ToListAsync()
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess         = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message           = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    public async Task<Manage.ServiceAuthKey.Delete.Response> handle_qSpace_Manage_ServiceAuthKey_Delete(Manage.ServiceAuthKey.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ServicePermissions.ServiceAuthKeys_Delete);

            var reqKeyId  = req.KeyId;
            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            // The filter on both qSpace id and key id means an id from another qSpace, or an
            // unknown id, deletes zero rows. The response still reports success.
            await db.ServiceAuthKeys.Where(k => k.QuantumSpaceId == _qSpaceId && k.Id == reqKeyId)
                    .ExecuteDeleteAsync();

            await db.SaveChangesAsync();

            return new()
            {
                IsSuccess = true,
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess         = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message           = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    public async Task<Manage.GenerateMaintenanceCookieToken.Response> handle_qSpace_Manage_GenerateMaintenanceCookieToken(Manage.GenerateMaintenanceCookieToken.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(ManagementPermissions.SetMaintenanceMode);

            var _qSpaceId = qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            var hasCert = true;
            // A domain with a certificate is tried first, and finding one selects https. Only when
            // none exists is a domain without a certificate tried, and the scheme falls back to
            // plain http.
            var domain = await db.QuantumSpaceDomains.Where(q => q.QuantumSpaceId == _qSpaceId).Where(d => d.CertificateId != null).Select(d => d.Domain).FirstOrDefaultAsync();
            if (domain is null)
            {
                hasCert = false;
                domain  = await db.QuantumSpaceDomains.Where(q => q.QuantumSpaceId == _qSpaceId).Where(d => d.CertificateId == null).Select(d => d.Domain).FirstOrDefaultAsync();
            }

            if (domain is null)
            {
                // If the qSpace has no domain rows at all, this literal host is used so a URL can
                // still be built.
                domain = "qspace_domain";
            }

            var orgPubKey = await db.QuantumSpaces.Where(q => q.Id == _qSpaceId).Select(d => d.RSA_PublicKey).FirstOrDefaultAsync();

            // The token payload holds a random nonce, the qSpace id and an expiry 15 minutes after
            // generation.
            var tkdata = new MaintenanceCookieTokenData
            {
                Nonce     = MathTools.GetRandomNumber(),
                ExpiresAt = DateTimeOffset.UtcNow.AddMinutes(15),
                qspace    = _qSpaceId,
            };

            // The payload is MessagePack-serialized, encrypted with the qSpace's own RSA public
            // key and then Base64-encoded.
            var data_to_encrypt = tkdata.ToMsgPack(false);

            var token    = Convert.ToBase64String(RSA.RSAEncrypt(orgPubKey, data_to_encrypt));
            // The token is escaped with Uri.EscapeDataString because Base64 can contain '+', '/'
            // and '=', which would otherwise change the query string. The raw token is returned
            // alongside the URL.
            var fullurl  = $"http{(hasCert ? "s" : "")}://{domain}/$glow$/maintenance/cookie/set?token={Uri.EscapeDataString(token)}";

            return new()
            {
                IsSuccess = true,
                Token     = token,
                FullUrl   = fullurl
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess         = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message           = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    public async Task<App.GetWidgetData.Response> handle_qSpace_App_GetWidgetData(App.GetWidgetData.Request req, CancellationToken cancellationToken)
    {
        try
        {
            var _qSpaceId = qSpaceId;
            var time_now  = DateTime.UtcNow;

            // A qSpace without a slot has no slot-scoped data to count. It gets a plain failure
            // response with IsPermissionDenied left false, and no exception is raised.
            if (qSpace.SlotId is null)
            {
                return new()
                {
                    IsSuccess = false,
                    Message   = "No slot id"
                };
            }

            var slotId = qSpace.SlotId.Value;

            // Every count task is started before any of them is awaited, so the queries can run
            // concurrently. Mutex and feature-flag counts are keyed by qSpace id, while the rest
            // are keyed by slot id.
            var jobQueueCountTask = CountAppJobQueuesAsync(slotId);

            var cachesTask = CountAppCachesAsync(slotId);

            var mutexCountTask = CountAppMutexesAsync(_qSpaceId);
            var featureFlagCountTask = CountAppFeatureFlagsAsync(_qSpaceId);
            var fsmCountTask = CountAppFSMBucketsAsync(slotId);

            var jobStateCountTask_Pending  = CountAppJobsInStateAsync(slotId, AppJobStates.Pending);
            var jobStateCountTask_Faulted  = CountAppJobsInStateAsync(slotId, AppJobStates.Faulted);
            var jobStateCountTask_Failed   = CountAppJobsInStateAsync(slotId, AppJobStates.Failed);
            var jobStateCountTask_Canceled = CountAppJobsInStateAsync(slotId, AppJobStates.Canceled);
            var jobStateCountTask_Completed = CountAppJobsInStateAsync(slotId, AppJobStates.Completed);
            var jobStateCountTask_Running = CountAppJobsInStateAsync(slotId, AppJobStates.Running);
            var jobStateCountTask_Scheduled = CountAppJobsInStateAsync(slotId, AppJobStates.Scheduled);

            // Entry i covers the window from (i+1) days before time_now to i days before it, so
            // index 0 is the latest 24 hours. For example, index 2 covers the span from 72 hours
            // ago to 48 hours ago. Because time_now is read once, neighbouring windows share their
            // boundary exactly.
            var jobsAddedDailyTasks = new Task<int>[]
            {
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-1), time_now),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-2), time_now.AddDays(-1)),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-3), time_now.AddDays(-2)),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-4), time_now.AddDays(-3)),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-5), time_now.AddDays(-4)),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-6), time_now.AddDays(-5)),
                CountAppJobsAddedBetweenAsync(slotId, time_now.AddDays(-7), time_now.AddDays(-6)),
            };

            var jobsCompletedDailyTasks = new Task<int>[]
            {
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-1), time_now),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-2), time_now.AddDays(-1)),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-3), time_now.AddDays(-2)),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-4), time_now.AddDays(-3)),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-5), time_now.AddDays(-4)),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-6), time_now.AddDays(-5)),
                CountFinishedAppJobsBetweenAsync(slotId, time_now.AddDays(-7), time_now.AddDays(-6)),
            };

            // The Jobs_Failed_Daily series is filled from CountQueuedAppJobsBetweenAsync, using
            // the same seven day windows as the other two series.
            var jobsFailedDailyTasks = new Task<int>[]
            {
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-1), time_now),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-2), time_now.AddDays(-1)),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-3), time_now.AddDays(-2)),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-4), time_now.AddDays(-3)),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-5), time_now.AddDays(-4)),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-6), time_now.AddDays(-5)),
                CountQueuedAppJobsBetweenAsync(slotId, time_now.AddDays(-7), time_now.AddDays(-6)),
            };

            return new()
            {
                IsSuccess = true,
                Caches    = await cachesTask,
                JobQueues = await jobQueueCountTask,
                Mutexes   = await mutexCountTask,
                FeatureFlaqs = await featureFlagCountTask,
                StateMachineBuckets = await fsmCountTask,
                Jobs_Pending = await jobStateCountTask_Pending,
                Jobs_Faulted = await jobStateCountTask_Faulted,
                Jobs_Failed = await jobStateCountTask_Failed,
                Jobs_Canceled = await jobStateCountTask_Canceled,
                Jobs_Completed = await jobStateCountTask_Completed,
                Jobs_Running = await jobStateCountTask_Running,
                Jobs_Scheduled = await jobStateCountTask_Scheduled,
                Jobs_Added_Daily = await Task.WhenAll(jobsAddedDailyTasks),
                Jobs_Completed_Daily = await Task.WhenAll(jobsCompletedDailyTasks),
                Jobs_Failed_Daily = await Task.WhenAll(jobsFailedDailyTasks),
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess         = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message           = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
}
