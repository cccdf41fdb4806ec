/*
 * Returns one page of timeline events, newest first, optionally filtered by quantum space, by
 * user, or by both. Paging limits and access checks are settled first, and then
 * FilterTimelineEvents narrows the master database's events by the two optional ids. The page is
 * loaded through a short-lived second-level cache. Each row's stored JSON values are then parsed
 * into the reply.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Timeline_GetEvents(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var qspaceId = req.QuantumSpaceId;
            var userId = req.UserId;
            // Page is clamped to 0–10000 and count to 1–1000, so the skip offset is at most
            // 10,000,000 and fits in an int. For example, page 3 with count 50 skips 150 events
            // and returns up to the next 50.
            var page = req.Page.Clamp(0, 10000);
            var count = req.Count.Clamp(1, 1000);
            var sentinel = page * count;

            await using var db = Registry.DB_Master.GetDB();
            var isGuest = user.IsGuest;

            // There are three checks. Only admins may ask with neither filter. A space filter
            // needs basic access to that space. A user filter is allowed only for admins or for
            // the caller's own id.
            if (!qspaceId.HasValue && !userId.HasValue && !user.IsAdmin)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            if (qspaceId.HasValue && !await HasBasicAccessAsync(user, qspaceId.Value))
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            if (userId.HasValue && !user.IsAdmin && user.Id != userId.Value)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // The query result is cached with a 25 ms absolute expiry, so repeat requests within
            // that window can reuse it.
            var tevents = await FilterTimelineEvents(db.TimelineEvents, qspaceId, userId)
                        .OrderByDescending(e => e.Timestamp)
                        .Skip(sentinel).Take(count).AsNoTracking()
                        .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                        .ToListAsync();

            // Values is parsed with throwOnError, so one malformed row fails the whole request.
            // Guests get every ChangeSet nulled.
            return new Response
            {
                IsSuccess = true,

                TimelineEvents = tevents.Select(e => new Response.TimelineEvent
                {
                    Id = e.Id,
                    Type = e.Type,
                    Timestamp = e.Timestamp,
                    Message = e.Message,
                    ActionContext = e.ActionContext,
                    Values = e.Values.FromJSON<List<TimelineEventValue>>(throwOnError: true),

                    ChangeSet = (isGuest) ? null : e.ChangeSet,

                }).ToList()
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception in handle_Timeline_GetEntries");
            // The inner exception's message is used when there is one, otherwise the outer
            // message.
            return new Response { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
        }
    }
}
