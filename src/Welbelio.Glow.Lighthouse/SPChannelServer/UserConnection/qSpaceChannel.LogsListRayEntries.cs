/*
 * Returns the log entries recorded under one ray in the qSpace's logging slot. After a permission
 * check, the ray is found either by its database id or by its text ray id, and its IsNew flag is
 * cleared. Up to 10000 of its entries are then loaded with their string columns. The metadata rows
 * and properties those entries point to are loaded next, and everything is mapped into the
 * response. Known failures and caught exceptions come back as an unsuccessful response instead of
 * being thrown.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Welbelio.Cryptography;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security.Authentication;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using qspacelog_ListRayEntries = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries;
using qspaceip_AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

#pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        private async Task<qspacelog_ListRayEntries.Response> handle_qSpace_Logs_ListRayEntries(qspacelog_ListRayEntries.Request req, CancellationToken cancellationToken)
        {
            // Only the catch block assigns this; the success path and every early failure return
            // their own response directly.
            qspacelog_ListRayEntries.Response res;
            
            try
            {
                // check if user has permission
                await CheckPermission(QuantumSpacePermissions.LogsPermissions.View);

                // The context is disposed asynchronously when the method exits, including on the
                // early returns and when an exception moves control to the catch block.
                await using dbLoggingSchemaContext loggingDB = Registry.DB_Logging.GetDB();

                // get qspace log slot
                if (qSpace.SlotId == null)
                {
                    return new qspacelog_ListRayEntries.Response()
                    {
                        IsSuccess = false,
                        Message = "No logging slot assigned to qspace"
                    };
                }
                // Every query below is limited to this slot, so a ray or entry from another slot
                // is not found.
                int slotId = qSpace.SlotId.Value;

                // build queries
                // remove ray permission requirement for now since we need to query the ray collection later too and thus check for ray permissiona again if we needed both queries
                var raysQueryable = loggingDB.GetLogRays(slotId);
                // Both queryables are deferred; nothing runs against the database until they are
                // filtered and enumerated below.
                var logsQueryable = loggingDB.GetLogEntries(slotId);

                // RayDBId takes precedence; the text RayId is used only when RayDBId is 0, so a
                // request that sets both uses RayDBId and ignores RayId.
                long rayId = req.RayDBId;
                if (req.RayId != null && rayId == 0)
                {
                    // Trimming and lowercasing match the stored form being compared, e.g. " AbC "
                    // is looked up as "abc".
                    string? normaRayId_String = req.RayId?.Trim()?.ToLowerInvariant();
                    if (normaRayId_String == null)
                    {
                        return new qspacelog_ListRayEntries.Response()
                        {
                            IsSuccess = false,
                            Message = "No ray id specified"
                        };
                    }
                    // If no ray has this text id, FirstOrDefaultAsync returns 0, and the lookup
                    // below then searches for a ray whose Id is 0.
                    rayId = await raysQueryable.Where(r => r.RayId == normaRayId_String).Select(r => r.Id).FirstOrDefaultAsync();
                }

                // get the ray itself
                LogRay? ray = await raysQueryable.Where(r => r.Id == rayId).FirstOrDefaultAsync();
                // This is reached when the id does not exist in this slot, including the case
                // where the text lookup above produced 0.
                if (ray == null)
                {
                    return new qspacelog_ListRayEntries.Response()
                    {
                        IsSuccess = false,
                        Message = "Ray not found"
                    };
                }
                // Reading a ray clears its IsNew flag and saves that change at once, before any
                // entries are read. A later failure in this method does not undo it.
                if (ray.Flags.HasFlag(RayLogFlags.IsNew))
                {
                    // Only the IsNew bit is removed; any other flags on the ray are kept.
                    ray.Flags &= ~RayLogFlags.IsNew;
                    await loggingDB.SaveChangesAsync();
                }

                // The five Includes fetch the related string rows in the same query. AsNoTracking
                // is used because these rows are only read. No order is given, so when a ray has
                // more than 10000 entries, the database decides which 10000 are returned.
                List<LogEntry>? logs = await logsQueryable.Where(g => g.RayId == rayId).Include(e => e.Category).Include(e => e.Message).Include(e => e.State).Include(e => e.StateType).Include(e => e.Exception).AsNoTracking().Take(10000).ToListAsync(cancellationToken);
                if (logs == null)
                {
                    return new qspacelog_ListRayEntries.Response()
                    {
                        IsSuccess = false,
                        Message = "Could not find service group"
                    };
                }
                // The HashSet removes duplicate ids, so entries that share metadata add only one
                // id to the IN list of the next query.
                var metadataIds = logs.Select(e => e.MetadataId).ToHashSet();
                // Metadata rows are matched by id alone. Entries whose MetadataId has no row
                // simply get no entry in the response's Metadata dictionary.
                List<LogEntryMetadata>? metadatas = await loggingDB.LogEntryMetadata.Where(g => (metadataIds.Contains(g.Id))).AsNoTracking().ToListAsync(cancellationToken);
                if (metadatas == null)
                {
                    return new qspacelog_ListRayEntries.Response()
                    {
                        IsSuccess = false,
                        Message = "Could not get metadata"
                    };
                }


                // The entries' string columns come with them (Include above); their properties
                // are read from the slot's property table in one query.
                var propertiesLookup = await loadLogEntryProperties(loggingDB, slotId, logs.Select(e => e.Id).ToList(), cancellationToken);

                // Project data into response object

                return new qspacelog_ListRayEntries.Response()
                {
                    IsSuccess = true,
                    TotalRecordCount = logs.Count,

                    Metadata = metadatas.ToDictionaryEx(m => (long)m.Id, m => new qspacelog_ListRayEntries.Response.LogMetadataDescriptor()
                    {
                        Id = m.Id,
                        IsOrphan = m.IsOrphan,
                        ServiceName = m.ServiceName,
                        ModuleName = m.ModuleName,
                        ActionName = m.ActionName,
                        EntityType = m.EntityType,
                        EntityId = m.EntityId,
                    }),

                    Entries = logs.Select(e => new qspacelog_ListRayEntries.Response.LogEntryDescriptor()
                    {
                        Id = e.Id,
                        TimestampTicks = e.TimestampTicks,
                        LogLevel = e.LogLevel,
                        Flags = e.Flags,
                        MetadataId = e.MetadataId,
                        OperationId = e.OperationId,
                        PhotonId_Nonce = e.PhotonId_Nonce,
                        Scope = new() { Id = e.Scope_Id, ParentId = e.Scope_ParentId, Value = e.Scope_Value },
                        EventId = new() { Id = e.Event_Id, Name = e.Event_Name },
                        Category = logString(e.Category),
                        Message = logString(e.Message),
                        Properties = propertiesLookup.GetValueOrDefault(e.Id),
                        State = logString(e.State),
                        StateType = logString(e.StateType),
                        Exception = logString(e.Exception),
                    }).ToList()
                };
            }
            catch (Exception e)
            {
                // A permission denial is an expected result, so only other exceptions trigger the
                // debug assertion.
                if (e is not PermissionDeniedException)
                    Welbelio.DebugEx.Assert(e);
                // IsPermissionDenied lets the caller tell a denial apart from other failures. The
                // inner exception's message is preferred because wrapping exceptions, such as
                // Entity Framework's update exceptions, carry the database error there.
                res = new qspacelog_ListRayEntries.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = e is PermissionDeniedException,
                    Message = e.InnerException?.Message ?? e.Message
                };
            }
            // Only the catch path reaches this line, so the returned response here always has
            // IsSuccess false.
            return res;
        }

    }
}
