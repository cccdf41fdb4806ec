/*
 * Reads one distributed state machine and its recorded states from the app-data database and
 * returns them in a response whose IsSuccess flag reports the outcome. Handle checks the scope,
 * resolves the quantum space fence to a storage slot, and loads the machine row by id from that
 * slot's table. It then loads the machine's state rows in the order they were added, copies
 * machine and state fields into the response, and marks it successful. A missing slot, a missing
 * machine, or an exception inside the try block each produce a response with IsSuccess false and
 * no other fields set.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Response;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM
{
    public static class GetFSM
    {
        public static async Task<API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Response> Handle(
            IFiber fiber,
            API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Request req,
            CancellationToken cancellationToken)
        {
            var entityId = req.GetEntityId();
            var entityType = req.GetEntityType();
            // The fence value is the key used below to find the quantum space whose slot selects
            // the tables to query.
            var quantumSpaceId = req.GetQuantumSpaceFence();
            var serviceName = req.GetServiceName();

            var scope = req.Scope;
            Guid fsmId = req.FsmId;
            // When false, every returned state has null RequestData and ResultData; all other
            // state fields are still filled.
            bool includeData = req.LoadDataPayload;

            // Only Service and ProcessFlow pass this check. The throw happens before the try
            // block, so an unknown scope reaches the caller as an exception rather than as an
            // IsSuccess=false response.
            switch (scope)
            {
                case GlowAppScope.Service:
                case GlowAppScope.ProcessFlow:
                    break;
                default:
                    throw new Exception("Unknown scope");
            }

            try
            {
                // The response starts as a failure, so each early return below sends IsSuccess
                // false with every other field left at its default.
                API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Response response_payload = new()
                {
                    IsSuccess = false,
                };

                //get the fsm info
                int? quantumSpaceSlot = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceId)?.SlotId;
                // An unknown quantum space, or one without a slot, gives a failure response
                // without opening the database.
                if (quantumSpaceSlot == null)
                {
                    return response_payload;
                }

                // The await using disposes the context asynchronously whenever the block exits,
                // including the early return and the successful return.
                await using (var db = Registry.DB_AppData.GetDB())
                {
                    AppFSMMachine? fsmMachine = default;
                    List<StateRecord<long, AppStateMachineStateStates, int, bool, int, int, string?, int, string?, int, string?, string?, AppDataSerializer, long, long, byte[]?, byte[]?>>? fsmStates;

                    // Machine and state tables are partitioned per slot, so both queries pass the
                    // same slot. FirstOrDefaultAsync yields null when no row has this id.
                    fsmMachine = await db.GetAppFSMMachines(quantumSpaceSlot.Value).Where(j => j.Id == fsmId).FirstOrDefaultAsync();
                    if (fsmMachine == null)
                    {
                        return response_payload;
                    }

                    //get the fsm states
                    fsmStates = await db.GetAppFSMMachineState(quantumSpaceSlot.Value)
                        .Where(j => j.FSMId == fsmId)
                        .OrderBy(j => j.AddedAtTicks)
                        .Select(s => new StateRecord<long, AppStateMachineStateStates, int, bool, int, int, string?, int, string?, int, string?, string?, AppDataSerializer, long, long, byte[]?, byte[]?>(
                            s.Id,
                            s.State,
                            s.UserStateId,
                            s.CompleteFSM,
                            s.MaxRetries,
                            s.ExecutionTimeMS,
                            s.ParentRayId,
                            s.StatusPercentage,
                            s.StatusMessage,
                            s.Failures,
                            s.FailureMessage,
                            s.FailureException,
                            s.Serializer,
                            s.AddedAtTicks,
                            s.CompletedAtTicks,
                            (includeData ? s.RequestData : null),
                            (includeData ? s.ResultData : null)
                            ))
                        .ToListAsync();


                    response_payload.State = fsmMachine.State;
                    response_payload.Flags = fsmMachine.Flags;
                    response_payload.ExecutionState = fsmMachine.ExecutionState;
                    response_payload.Description = fsmMachine.Description;
                    response_payload.DeploymentId = fsmMachine.DeploymentId;
                    response_payload.ParentRayId = fsmMachine.ParentRayId;
                    response_payload.RayId = fsmMachine.RayId;
                    response_payload.MaxTransitionCount = fsmMachine.MaxTransitionCount;
                    response_payload.CurrentStateId = fsmMachine.CurrentStateId;
                    response_payload.SwitchingToStateId = fsmMachine.SwitchingToStateId;
                    response_payload.CompletionRequested = fsmMachine.FSMCompletionRequested;
                    response_payload.HasFailedState = fsmMachine.HasFailedState;
                    response_payload.AssignedToEntity = fsmMachine.AssignedToEntity;
                    response_payload.AssignedAtTicks = fsmMachine.AssignedAtTicks;
                    response_payload.AssignmentTimeoutAtTicks = fsmMachine.AssignmentTimeoutAtTicks;
                    response_payload.AddedAtTicks = fsmMachine.AddedAtTicks;
                    response_payload.CompletedAtTicks = fsmMachine.CompletedAtTicks;
                    // The AddedAtTicks ordering from the query is kept. A machine with no state
                    // rows gets an empty list, not null.
                    response_payload.States = fsmStates.Select(s => new StateInfo
                    {
                        Id = s.Id,
                        State = s.State,
                        UserStateId = s.UserStateId,
                        CompleteFSM = s.CompleteFSM,
                        MaxRetries = s.MaxRetries,
                        ExecutionTimeMS = s.ExecutionTimeMS,
                        ParentRayId = s.ParentRayId,
                        StatusPercentage = s.StatusPercentage,
                        StatusMessage = s.StatusMessage,
                        Failures = s.Failures,
                        FailureMessage = s.FailureMessage,
                        FailureException = s.FailureException,
                        Serializer = s.Serializer,
                        AddedAtTicks = s.AddedAtTicks,
                        CompletedAtTicks = s.CompletedAtTicks,
                        RequestData = s.RequestData,
                        ResultData = s.ResultData,
                    }).ToList();
                    // Success is set only after every field has been copied, so a failure during
                    // copying cannot leave a response that claims success.
                    response_payload.IsSuccess = true;
                    return response_payload;
                }
            }
            catch
            {
                // A failed query or lookup returns this bare failure, which the caller cannot tell
                // apart from a machine that was not found.
                return new API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Response()
                {
                    IsSuccess = false,
                };
            }
        }
    }
}
