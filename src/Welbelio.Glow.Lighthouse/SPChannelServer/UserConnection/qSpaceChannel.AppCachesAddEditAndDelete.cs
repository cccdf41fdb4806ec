/*
 * Serves two app-cache requests for a quantum space, one that adds or edits an entry and one that
 * deletes a cache, plus a generic helper that replays any request through an impersonation channel
 * for a given space and user. Each handler first checks its permission and then needs the space's
 * slot id to open the slot's app-cache table. It looks up the cache row by space id and cache id
 * and then hands the stored service and cache names to `Registry.AppDistributedCache`. Any
 * exception, including a failed permission check, becomes a failed response instead of
 * propagating, and only non-permission errors are asserted.
 */
using EFCoreSecondLevelCacheInterceptor;

using Microsoft.EntityFrameworkCore;

using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.WebUI;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    /// <summary>
    /// Runs `req` as if `user` had sent it inside `qspace` and returns whatever that channel's
    /// request handling produces. The caller's cancellation token travels in the request info.
    /// </summary>
    public async ValueTask<object?> _HandleRequest<Tin>(
        QuantumSpaceInfo qspace,
        User user,
        Tin req,
        CancellationToken cancellationToken,
        string messageVersion) where Tin : class
    {
        var channelInfo = new Welbelio.SPChannel.Channels.CommonRPCChannel.InProcessRequestInfo
        {
            CancellationToken = cancellationToken
        };

        // The impersonation channel lives only for this call and is disposed after the awaited
        // request returns.
        using var _ch = await CreateImpersonationChannel(qspace, user);

        return await _ch.RequestReceived(channelInfo, req);
    }

    private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry.Response>
        handle_qSpace_App_AppCaches_AddEditEntry(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry.Request req,
                                                    CancellationToken cancellationToken)
    {
        try
        {
            // Runs before any database work. A denial surfaces as `PermissionDeniedException` and
            // reaches the catch block below.
            await this.CheckPermission(App_AppCachesPermissions.Edit_Entry);

            // Copied into a local so the query lambda below captures this value and not the
            // property.
            long _qSpaceId = qSpaceId;

            await using var dbAppData = Registry.DB_AppData.GetDB();

            var cacheId = req.CacheId;

            var cacheEntry = req.CacheEntry;

            // Without a slot there is no app-cache table to query, so the request fails early with
            // a message.
            if (this.qSpace.SlotId is null)
            {
                return new()
                {
                    IsSuccess = false,
                    Message = "No slot id for qspace"
                };
            }

            int slotId = this.qSpace.SlotId.Value;

            // Filtering on both the space id and the cache id keeps a cache id from another space
            // from matching. Only the names and the scope are projected.
            var query = dbAppData.GetAppCaches(slotId)
                                    .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == cacheId)
                                    .Select(e => new
                                    {
                                        ServiceName = e.ServiceNameNormalized,
                                        CacheName = e.Name,
                                        Scope = e.Scope
                                    });

            // The lookup goes through the second-level cache with an absolute 25 ms lifetime, so
            // repeated requests within that window can reuse the same row.
            var queryResult = await query.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                                            .FirstOrDefaultAsync(cancellationToken);

            if (queryResult is null)
            {
                return new()
                {
                    IsSuccess = false,
                    Message = "Cache not found"
                };
            }

            // The scope always comes from the stored cache, and any scope sent by the client is
            // overwritten.
            cacheEntry.Scope = queryResult.Scope;

            // The client's timestamp and both expiration fields are reset, so none of these
            // request values are passed on to `AddOrUpdate`.
            cacheEntry.Timestamp = 0;
            cacheEntry.AbsoluteExpirationAt = null;
            cacheEntry.SlidingExpirationAt = null;

            var result = await Registry.AppDistributedCache
                                            .AddOrUpdate(qSpaceId, queryResult.ServiceName, queryResult.CacheName, cacheEntry, cancellationToken);

            // `Item1` carries the success flag and `Item3` the message. `Item2` is not used here.
            return new()
            {
                IsSuccess = result.Item1,
                Message = result.Item3
            };
        }
        catch (Exception ex)
        {
            // A permission denial is an expected outcome, so only other exceptions trigger the
            // debug assertion.
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
            }
            // The inner exception's message is preferred when there is one, otherwise the outer
            // message is used.
            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response>
        handle_qSpace_App_AppCaches_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Request req,
                                                    CancellationToken cancellationToken)
    {
        try
        {
            await this.CheckPermission(App_AppCachesPermissions.Delete);

            long _qSpaceId = qSpaceId;

            await using var dbAppData = Registry.DB_AppData.GetDB();

            var cacheId = req.CacheId;

            if (this.qSpace.SlotId is null)
            {
                return new()
                {
                    IsSuccess = false,
                    Message = "No slot id for qspace"
                };
            }

            int slotId = this.qSpace.SlotId.Value;

            // Same lookup as in add/edit, but the scope is not needed for deletion.
            var query = dbAppData.GetAppCaches(slotId)
                                    .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == cacheId)
                                    .Select(e => new
                                    {
                                        ServiceName = e.ServiceNameNormalized,
                                        CacheName = e.Name
                                    });

            var queryResult = await query.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                                            .FirstOrDefaultAsync(cancellationToken);

            if (queryResult is null)
            {
                return new()
                {
                    IsSuccess = false,
                    Message = "Cache not found"
                };
            }

            // Removes the cache named by the stored service and cache names for this space.
            var result = await Registry.AppDistributedCache
                                            .Delete(qSpaceId, queryResult.ServiceName, queryResult.CacheName, cancellationToken);

            // For `Delete`, the message is taken from `Item2`.
            return new()
            {
                IsSuccess = result.Item1,
                Message = result.Item2
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
            }
            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message
                                ?? ex.Message
            };
        }
    }
}
