/*
 * Counts the distributed state machines in one bucket of an app, optionally narrowed to one
 * service, and returns the count in a response. The request's scope decides whether the service
 * name takes part in the bucket lookup. The bucket's metadata then gives the slot to query and the
 * bucket id to match. State, time and tag filters are stacked onto one query as AND conditions,
 * and the count runs through a short-lived second-level cache. Any failure inside the try block
 * yields IsSuccess false with no count.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM
{
    public static class CountFSMs
    {
        public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Response> Handle(
            IFiber fiber,
            Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Request req,
            CancellationToken cancellationToken)
        {
            string app_entityId = req.GetEntityId();
            string app_entityType = req.GetEntityType();
            long app_appId = req.GetQuantumSpaceFence();
            string app_serviceName = req.GetServiceName();

            // The scope check runs before the try block, so an unknown scope throws out of the
            // handler to the caller instead of coming back as a failed response.
            switch (req.Scope)
            {
                case GlowAppScope.APP:
                {
                    // APP scope clears the service name, so the bucket lookup below gets a null
                    // service name.
                    app_serviceName = null;
                    break;
                }
                case GlowAppScope.APPSERVICE:
                {
                    break;
                }
                default:
                {
                    throw new Exception("Unknown scope");
                }
            }
            
            try
            {
                await using var _db = Registry.DB_AppData.GetDB();

                // A null result is thrown and ends in the catch block below, so a missing bucket
                // is reported only as IsSuccess false.
                DistributedFSMManager.BucketMetadataDesc? queue = (
                    await Registry.AppDistributedFSM.GetBucketMetadata(app_appId, app_serviceName, req.Queue, cancellationToken)
                );

                if (queue == null)
                {
                    throw new System.Exception("Could not find or create queue");
                }

                // Rows are read from the slot named in the bucket metadata and then narrowed to
                // that bucket's id.
                var q = _db.GetAppFSMMachines(queue.SlotId)
                    .Where(j => j.BucketId == queue.Id);

                // Only a flag equal to false removes that state from the count; each check adds
                // its own exclusion, so clearing all four flags leaves no machine in any of these
                // four states.
                if (req.Filter_Completed == false)
                {
                    q = q.Where(c => c.State != AppStateMachineStates.Completed);
                }
                if (req.Filter_Running == false)
                {
                    q = q.Where(c => c.State != AppStateMachineStates.Running);
                }
                if (req.Filter_Faulted == false)
                {
                    q = q.Where(c => c.State != AppStateMachineStates.Faulted);
                }
                if (req.Filter_Canceled == false)
                {
                    q = q.Where(c => c.State != AppStateMachineStates.Canceled);
                }
                if (req.Filter_TimestampFrom != null)
                {
                    // Both time bounds compare raw ticks and are inclusive, so a machine whose
                    // AddedAtTicks equals From or To is still counted.
                    var m_from = req.Filter_TimestampFrom.Value.Ticks;
                    q = q.Where(c => (c.AddedAtTicks >= m_from));
                }
                if (req.Filter_TimestampTo != null)
                {
                    var m_to = req.Filter_TimestampTo.Value.Ticks;
                    q = q.Where(c => (c.AddedAtTicks <= m_to));
                }
                // Each tag filter adds a separate Any condition, so every filter must hold, though
                // each may be met by a different tag of the same machine.
                if (req.Filter_Tags != null && req.Filter_Tags.Count > 0)
                {
                    foreach (var x in req.Filter_Tags)
                    {
                        if (x == null) continue;
                        if (string.IsNullOrEmpty(x.Key) == true) continue;
                        // The key is trimmed and lowercased to compare with NameNormalized; null
                        // entries and empty keys were already skipped above.
                        var k = x.Key.Trim()?.ToLowerInvariant();
                        var v = x.Value?.TrimOrNull();
                        if (v != null)
                        {
                            // A value wrapped in asterisks matches by substring, a trailing
                            // asterisk by prefix, a leading one by suffix, otherwise exactly:
                            // "*ab*" searches for "ab" anywhere, "ab*" is the prefix "ab", "**"
                            // falls to the prefix branch with "*", and a lone "*" is compared
                            // exactly.
                            if (v.Length > 2 && v[0] == '*' && v[v.Length - 1] == '*')
                            {
                                string toSearchFor = v.Substring(1, v.Length - 1 - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized == k && t.Value.Contains(toSearchFor)))));
                            }
                            else if (v.Length > 1 && v[v.Length - 1] == '*')
                            {
                                string toSearchFor = v.Substring(0, v.Length - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized == k && t.Value.StartsWith(toSearchFor)))));
                            }
                            else if (v.Length > 1 && v[0] == '*')
                            {
                                string toSearchFor = v.Substring(1, v.Length - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized == k && t.Value.EndsWith(toSearchFor)))));
                            }
                            else
                            {
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized == k && t.Value == v))));
                            }
                        }
                        else
                        {
                            // With no value, the same wildcard rules apply to the tag name itself,
                            // and the tag's value is not checked.
                            if (k.Length > 2 && k[0] == '*' && k[k.Length - 1] == '*')
                            {
                                string toSearchFor = k.Substring(1, k.Length - 1 - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized.Contains(toSearchFor)))));
                            }
                            else if (k.Length > 1 && k[k.Length - 1] == '*')
                            {
                                string toSearchFor = k.Substring(0, k.Length - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized.StartsWith(toSearchFor)))));
                            }
                            else if (k.Length > 1 && k[0] == '*')
                            {
                                string toSearchFor = k.Substring(1, k.Length - 1);
                                q = q.Where(c => (c.Tags.Any(t => (t.Tag.NameNormalized.EndsWith(toSearchFor)))));
                            }
                            else
                            {
                                q = q.Where(c => (c.Tags.Any(t => t.Tag.NameNormalized == k)));
                            }
                        }
                    }
                    ;
                }

                // Identical count queries within 25 milliseconds may be served from the cache, so
                // a count can lag a change made within that window.
                var totalCount = await q.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).LongCountAsync(cancellationToken);

                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Response()
                {
                    IsSuccess = true,
                    Count = totalCount,
                };
            }
            catch
            {
                // Every exception, cancellation included, lands here and is reported only as
                // IsSuccess false with no count or message.
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Response()
                {
                    IsSuccess = false,
                };
            }
        }
    }
}
