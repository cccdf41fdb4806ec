/*
 * Returns the current states of chosen state machines in one bucket of this channel's quantum
 * space. The handler checks the list permission and opens an app-data context. It returns a failed
 * response when no machine ids are given, when the quantum space has no slot id, or when the
 * bucket does not belong to the quantum space. Otherwise it reads the matching machines from the
 * slot's tables as id/state pairs. Any exception becomes a failed response, and permission denials
 * are flagged rather than asserted.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using AppStateMachines = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        public async Task<AppStateMachines.GetFSMStates.Response> handle_qSpace_App_AppStateMachines_GetFSMStates(AppStateMachines.GetFSMStates.Request req, CancellationToken cancellationToken)
        {
            var response = new AppStateMachines.GetFSMStates.Response();
            try
            {
                //Check permissions
                await CheckPermission(App_AppStateMachinePermissions.List);
                // Holds the bucket id and quantum space id as plain values that the query lambdas
                // below compare against.
                var acc = new
                {
                    queueId = req.BucketId,
                    _qSpaceId = qSpaceId
                };

                await using var context = Registry.DB_AppData.GetDB();

                // Only a null list is rejected; an empty list passes and the query then matches
                // nothing, giving a successful response with no states.
                if (req.FSMs == null)
                {
                    return new AppStateMachines.GetFSMStates.Response()
                    {
                        IsSuccess = false,
                        Message = "No jobs specified"
                    };
                }

                int? sId = this.qSpace!.SlotId;
                if (sId == null)
                {
                    return new AppStateMachines.GetFSMStates.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace"
                    };
                }
                // The same slot id is passed to both the bucket and machine lookups.
                var slotId = sId.Value;


                // The machine query below filters only by bucket id, so this check is what limits
                // results to buckets of the caller's quantum space.
                var queueExists = await context.GetAppFSMBuckets(slotId).AnyAsync(c => c.QuantumSpaceId == acc._qSpaceId && c.Id == acc.queueId);
                if (queueExists == false)
                {
                    return new AppStateMachines.GetFSMStates.Response()
                    {
                        IsSuccess = false,
                        Message = "Queue not found in Quantum Space"
                    };
                }

                // Requested ids with no machine in the bucket are simply absent from States, and
                // an id listed twice still yields one entry.
                var states = await context.GetAppFSMMachines(slotId)
                     .Where(c => c.BucketId == acc.queueId && req.FSMs.Contains(c.Id))
                     .Select(c => new AppStateMachines.GetFSMStates.Response.AppFSMEntryDescriptor()
                                    {
                                        Id = c.Id,
                                        State = c.State
                                    })
                    .ToListAsync(cancellationToken);
                return new AppStateMachines.GetFSMStates.Response()
                {
                    IsSuccess = true,
                    States = states
                };
            }
            catch (Exception exc)
            {
                // Permission denials are expected outcomes, so only other exceptions trigger the
                // debug assertion.
                if (!(exc is PermissionDeniedException))
                    DebugEx.Assert(exc, "Unhandled exception");
                // Uses only one level of inner exception for the message, falling back to the
                // outer message when there is none.
                response = new AppStateMachines.GetFSMStates.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = exc is PermissionDeniedException,
                    Message = (exc.InnerException == null ? exc.Message : exc.InnerException.Message)
                };
            }
            // Reached only after the catch block, because every path in the try returns directly.
            return response;
        }
    }
}
