/*
 * Handles a request to delete app cache data for the connected qSpace. When the request has an
 * entry id, one entry is deleted; without one, the whole cache is cleared. The handler checks
 * permissions and looks up the cache or entry in the app-data database for the qSpace's slot. It
 * then asks the distributed cache to clear or remove it. A clear that actually deletes something
 * also writes a timeline entry to the master database. Every failure, including a permission
 * denial, returns an unsuccessful response instead of throwing.
 */
using EFCoreSecondLevelCacheInterceptor;

using Microsoft.EntityFrameworkCore;

using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.SPChannel.Channels;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeleteEntry = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
  internal sealed partial class qSpaceChannel : CustomAsyncChannel
  {
    private async Task<DeleteEntry.Response> handle_qSpace_App_AppCaches_DeleteEntry(
      DeleteEntry.Request req,
      CancellationToken cancellationToken)
    {
      try
      {
        // Clearing a whole cache needs both the Delete_Entry and Clear flags together, while
        // deleting a single entry needs only Delete_Entry.
        await this.CheckPermission(req.EntryId.HasValue
                                     ? QuantumSpacePermissions.App_AppCachesPermissions.Delete_Entry
                                     : QuantumSpacePermissions.App_AppCachesPermissions.Delete_Entry | QuantumSpacePermissions.App_AppCachesPermissions.Clear);
        long _qSpaceId = this.qSpaceId;
        await using dbAppDataSchemaContext dbAppDataSchemaContext = Registry.DB_AppData.GetDB();
        var cacheId = req.CacheId;
        bool clearCache = !req.EntryId.HasValue;
        // Both lookups below are scoped by slot id, so a qSpace without one cannot be served at
        // all.
        if (!this.qSpace.SlotId.HasValue)
          return new DeleteEntry.Response()
          {
            IsSuccess = false,
            Message = "No slot id for qspace"
          };
        int slotIdValue = this.qSpace.SlotId.Value;
        if (clearCache)
        {
          // Filtering on the qSpace id as well as the cache id makes a cache owned by another
          // qSpace read as not found. The result is cached for an absolute 25 ms, so calls in
          // quick succession may not reach the database.
          var cache = await dbAppDataSchemaContext.GetAppCaches(slotIdValue)
                                                  .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == cacheId)
                                                  .Select(e => new { ServiceName = e.ServiceNameNormalized, CacheName = e.Name })
                                                  .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25.0))
                                                  .FirstOrDefaultAsync(cancellationToken);
          if (cache == null)
            return new DeleteEntry.Response()
            {
              IsSuccess = false,
              Message = "Cache not found"
            };
          var (isSuccess, message, deleted) = await Registry.AppDistributedCache.Clear(this.qSpaceId, cache.ServiceName, cache.CacheName, cancellationToken, true);
          if (!isSuccess)
            return new DeleteEntry.Response()
            {
              IsSuccess = false,
              Message = message
            };
          // The timeline is written only when at least one entry was deleted, so clearing an
          // already empty cache leaves no record.
          if (deleted > 0L)
          {
            // The cache label joins the service and cache names. For example, service "svc" and
            // cache "users" give "svc:users", and a null service gives just "users".
            await Helpers.SubmitTimelineEntry(_qSpaceId, this.User.Id, eMessages.user_cleared_appcache)
                         .WithValue_User("user", this.User)
                         .WithValue_QuantumSpace("qspace", this.qSpace)
                         .WithValue("cache", (cache.ServiceName == null ? null : cache.ServiceName + ":") + cache.CacheName)
                         .WithValue("deleted", deleted.ToStringInvariant())
                         .ForDeploymentId(this.qSpace.DeploymentId)
                         .SubmitAsync(Registry.DB_Master);
          }
          return new DeleteEntry.Response()
          {
            IsSuccess = true,
            Deleted = deleted
          };
        }
        else
        {
          // Ownership is checked through the entry's cache, and the cache id must also match. An
          // entry id given under the wrong cache is therefore reported as not found.
          var entry = await dbAppDataSchemaContext.GetAppCacheEntries(slotIdValue)
                                                  .Where(e => e.Cache.QuantumSpaceId == _qSpaceId && e.CacheId == cacheId && e.Id == req.EntryId.Value)
                                                  .Select(e => new { ServiceName = e.Cache.ServiceNameNormalized, CacheName = e.Cache.Name, e.Key })
                                                  .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25.0))
                                                  .FirstOrDefaultAsync(cancellationToken);
          if (entry == null)
            return new DeleteEntry.Response()
            {
              IsSuccess = false,
              Message = "Cache entry not found"
            };
          var (isSuccess, message, removed) = await Registry.AppDistributedCache.Remove(this.qSpaceId, entry.ServiceName, entry.CacheName, entry.Key, cancellationToken);
          if (!isSuccess)
            return new DeleteEntry.Response()
            {
              IsSuccess = false,
              Message = message
            };
          // Remove reports a boolean, which is mapped to a count of 1 or 0 to match the clear
          // path. Single-entry deletes write no timeline entry.
          return new DeleteEntry.Response()
          {
            IsSuccess = true,
            Deleted = removed ? 1L : 0L
          };
        }
      }
      catch (Exception ex)
      {
        // Permission denials are expected outcomes, so only other exceptions trigger the debug
        // assertion.
        if (ex is not PermissionDeniedException)
          DebugEx.Assert(ex, "Unhandled exception");
        // The inner exception's message is preferred when there is one, and IsPermissionDenied
        // lets the caller tell denials apart from other errors.
        return new DeleteEntry.Response()
        {
          IsSuccess = false,
          IsPermissionDenied = ex is PermissionDeniedException,
          Message = ex.InnerException?.Message ?? ex.Message
        };
      }
    }
  }
}
