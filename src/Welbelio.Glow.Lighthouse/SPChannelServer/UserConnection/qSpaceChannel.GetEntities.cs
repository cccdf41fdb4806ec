/*
 * Answers a GetEntities request for this qSpace by building entity descriptors from either the
 * live runtime entity registry or the master database. It applies type and id filters, ephemeral
 * flags and an optional per-service filter, then fills each descriptor with runtime state such as
 * online status, health and ping age. Optional flags add the qSpace's disabled services, each
 * entity's service group names and its stored settings, fetched per entity through
 * ParallelEx.AsyncConsumption. Any exception becomes a failure response, with permission denials
 * marked separately.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Base.Entities;
using static Welbelio.Database;
using static Welbelio.LamdaResultCache;
using Welbelio.SPChannel.Channels;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Base;
using static Welbelio.Glow.Lighthouse.EntityManager;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;

#nullable enable

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        protected async Task<GetEntities.Response> handle_qSpace_GetEntities(GetEntities.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A null set means no filter on that field; both query branches below pick their
                // shape from which of the two sets are null.
                var filterTypes = req.EntityTypes?.ToHashSetOrNull();
                var filterIds = req.EntityIds?.ToHashSetOrNull();

                // The two ephemeral flags are independent: if both are set, every entity is
                // skipped in the loop, since each is either ephemeral or not.
                bool onlyEphemeral = req.Flags.HasFlag(GetEntities.Request.eFlags.Ephemeral);
                bool filterEphemeral = req.Flags.HasFlag(GetEntities.Request.eFlags.NonEphemeral);
                // Trimmed and lowercased before use as a key into each entity's runtime service
                // dictionary.
                var filterForService = req.FilterForService?.TrimOrNull()?.ToLowerInvariant();

                // This context serves both the database branch and the disabled-services query,
                // and is disposed when the method returns.
                await using var db = Registry.DB_Master.GetDB();

                List<Entity>? entities;
                if (req.Flags.HasFlag(GetEntities.Request.eFlags.GetRuntimeEntities))
                {
                    // Only entities currently held by the runtime registry are listed here, and
                    // only Id, Type and SdkType are copied into each Entity.
                    IEnumerable<EntityRuntimeInfo> rtEntities = Registry.EntityManager.Entities.Values;
                    if (filterTypes != null || filterIds != null)
                    {
                        // The enclosing check guarantees at least one set is non-null, so these
                        // three branches cover every filtered case.
                        if (filterTypes != null && filterIds == null)
                            rtEntities = rtEntities.Where((e) => filterTypes.Contains(e.TypeStr));
                        else if (filterTypes == null && filterIds != null)
                            rtEntities = rtEntities.Where((e) => filterIds.Contains(e.Id));
                        else if (filterTypes != null && filterIds != null)
                            rtEntities = rtEntities.Where((e) => filterTypes.Contains(e.TypeStr) && filterIds.Contains(e.Id));
                    }
                    entities = rtEntities.Select(e => new Entity
                    {
                        Id = e.Id,
                        Type = e.TypeStr,
                        SdkType = e.Type,
                    }).ToList();
                }
                else
                {
                    var dbq = db.Entities.AsQueryable();

                    if (req.Flags.HasFlag(GetEntities.Request.eFlags.FilterUsingEntityGroups))
                    {
                        // Entities with SdkType 40 are kept only when one of their entity groups
                        // belongs to this qSpace; all other types pass unchanged.
                        dbq = dbq.Where(e => (int)e.SdkType != 40 || e.EntityGroups.Any(g => g.QuantumSpaces.Any(q => q.Id == qSpaceId)));
                    }

                    // EF Core translates each Contains on the in-memory set into a SQL IN clause,
                    // so filtering happens in the database.
                    if (filterTypes == null && filterIds == null)
                        entities = await dbq.ToListAsync();
                    else if (filterTypes != null && filterIds == null)
                        entities = await (dbq.Where(e => filterTypes.Contains(e.Type)).ToListAsync());
                    else if (filterTypes == null && filterIds != null)
                        entities = await (dbq.Where(e => filterIds.Contains(e.Id)).ToListAsync());
                    else
                        entities = await (dbq.Where(e => filterTypes.Contains(e.Type) && filterIds.Contains(e.Id)).ToListAsync());
                }

                if (entities == null)
                    return new()
                    {
                        IsSuccess = false,
                        Message = "Could not get entities from db"
                    };

                var now = TimespanEx.GetTimeStamp();
                var response = new GetEntities.Response()
                {
                    IsSuccess = true,
                    Entities = new(),
                    IsQSpaceDisabled = !qSpace.IsEnabled
            };

                // Only services of this qSpace that are switched off are listed, by normalized
                // name.
                if (req.Flags.HasFlag(GetEntities.Request.eFlags.GetDisabledServices))
                {
                    response.DisabledServices = await db.Services.Where(s => s.QuantumSpaceId == qSpaceId && !s.IsEnabled).Select(s => s.NameNORMALIZED).ToListAsync();
                }

                foreach (var entity in entities)
                {
                    if (onlyEphemeral && !entity.IsEphemeral)
                        continue;

                    if (filterEphemeral && entity.IsEphemeral)
                        continue;

                    // Entities found only in the database have no runtime info, so they are
                    // reported offline with health 0.
                    var rt = Registry.EntityManager.Entities.TryGetOrDefault(entity.Id, null);
                    // The service filter drops an entity only when its runtime info for this
                    // qSpace has a services map lacking the requested service; without that info
                    // the entity is kept.
                    if (filterForService != null && rt != null && rt.QuantumSpaces.TryGetValue(qSpaceId, out var qsRT))
                    {
                        if (qsRT.Services != null && !qsRT.Services.ContainsKey(filterForService))
                            continue;
                    }

                    // Name falls back to MachineName, then to "unnamed"; LastPingTimestamp is sent
                    // as whole seconds elapsed since the runtime's last ping.
                    response.Entities.Add(new()
                    {
                        Id = entity.Id,
                        Type = entity.Type,
                        Name = entity.Name ?? entity.MachineName ?? "unnamed",
                        IsOnline = rt?.IsOnline ?? false,
                        Flags = (rt != null && rt.IsEphemeral ? GetEntities.EntityDescriptor.eFlags.IsEphemeral : GetEntities.EntityDescriptor.eFlags.None),
                        Health = rt?.Health ?? 0,
                        LastPingTimestamp = (now - (rt?.LastPingTimestamp ?? TimespanEx.OneHour)).SecondsI
                    });
                }

                if (req.Flags.HasFlag(GetEntities.Request.eFlags.GetServiceGroups))
                    await ParallelEx.AsyncConsumption(response.Entities, 16, async (e) =>
                    {
                        var eid = e.Id;
                        // Group names are cached per entity id for 10 seconds, so repeated
                        // requests within that window skip the query.
                        e.ServiceGroups = await Registry.DB_Master.ExecuteQueryCachedAsync<string, List<string>>(eid, TimespanEx.FromSeconds(10), (db) =>
                            db.ServiceGroups.Where(g => g.Entities.Any(en => en.Id == eid)).Select(g => g.NameLower).ToListAsync(), null);
                        // An empty group list is sent as null rather than as an empty list.
                        if (e.ServiceGroups?.Count == 0)
                            e.ServiceGroups = null;
                    }, true);

                if (req.Flags.HasFlag(GetEntities.Request.eFlags.FetchProperties))
                    await ParallelEx.AsyncConsumption(response.Entities, 16, async (e) =>
                    {
                        // Each worker opens its own context because a DbContext must not be shared
                        // across concurrent operations.
                        await using var entityDb = Registry.DB_Master.GetDB();
                        var eDB = await entityDb.Entities.FindAsync(e.Id);
                        // An entity deleted since the list was built gets null properties instead
                        // of failing the whole response.
                        if (eDB == null)
                        {
                            e.Properties = null;
                            return;
                        }

                        e.Properties = eDB.Settings;
                    }, true);

                return response;
            }
            catch (Exception ex)
            {
                // Permission denials are expected outcomes and are not asserted; the message
                // prefers the inner exception's text when there is one.
                if (ex is not PermissionDeniedException)
                    ex.Assert("Unhandled exception in handle_qSpace_GetEntities");
                return new()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
    }
}
