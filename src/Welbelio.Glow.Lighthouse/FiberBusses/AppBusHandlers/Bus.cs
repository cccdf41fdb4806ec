/*
 * Routes each request arriving on the app fiber bus to the static handler for its message type,
 * covering four groups: distributed cache, distributed mutex, distributed jobs and distributed
 * FSM. OnRx tests the request against each request type in turn and awaits the matching handler's
 * Handle, passing along the fiber and cancellation token, and the handler's response becomes the
 * reply. The Messages alias names the request types so they stay apart from the handler classes of
 * the same names in this namespace. A null request yields a null reply, and a non-null type with
 * no branch raises a debug assertion and also yields null.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using Welbelio.Glow.SDK.Fiber;
using Messages = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers;

public static class Bus
{
    /// <summary>
    /// Returns the handler's response upcast to FiberMsg. The checks run top to bottom and the
    /// first type match wins, so a request type deriving from one listed earlier would be routed by
    /// the earlier branch. A new message type needs its own branch here, or it falls through to the
    /// assertion at the end.
    /// </summary>
    public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
    {
        // A null request is treated as nothing to answer rather than as an error, so no assertion
        // fires for it.
        if (_req == null)
            return null;

        // Each branch pairs an is test with an as cast of the same type, so the handler always
        // receives a non-null request of its own type.
        if (_req is Messages.DistributedCache.Write.Request)
            return await DistributedCache.Write.Handle(fiber, _req as Messages.DistributedCache.Write.Request, cancellationToken);

        if (_req is Messages.DistributedCache.Read.Request)
            return await DistributedCache.Read.Handle(fiber, _req as Messages.DistributedCache.Read.Request, cancellationToken);

        if (_req is Messages.DistributedCache.Remove.Request)
            return await DistributedCache.Remove.Handle(fiber, _req as Messages.DistributedCache.Remove.Request, cancellationToken);

        if (_req is Messages.DistributedCache.InvalidationEvent.Request)
            return await DistributedCache.InvalidationEvent.Handle(fiber, _req as Messages.DistributedCache.InvalidationEvent.Request, cancellationToken);

        if (_req is Messages.DistributedCache.Touch.Request)
            return await DistributedCache.Touch.Handle(fiber, _req as Messages.DistributedCache.Touch.Request, cancellationToken);

        if (_req is Messages.DistributedCache.GetTimestamps.Request)
            return await DistributedCache.GetTimestamps.Handle(fiber, _req as Messages.DistributedCache.GetTimestamps.Request, cancellationToken);

        if (_req is Messages.DistributedCache.GetTimestamp.Request)
            return await DistributedCache.GetTimestamp.Handle(fiber, _req as Messages.DistributedCache.GetTimestamp.Request, cancellationToken);

        if (_req is Messages.DistributedCache.Increment.Request)
            return await DistributedCache.Increment.Handle(fiber, _req as Messages.DistributedCache.Increment.Request, cancellationToken);

        if (_req is Messages.DistributedCache.ListKeys.Request)
            return await DistributedCache.ListKeys.Handle(fiber, _req as Messages.DistributedCache.ListKeys.Request, cancellationToken);


        // Mutex requests: their handlers answer with a failed response unless this Lighthouse runs
        // in primary mode.
        if (_req is Messages.DistributedMutex.Lock.Request)
            return await DistributedMutex.Lock.Handle(fiber, _req as Messages.DistributedMutex.Lock.Request, cancellationToken);

        if (_req is Messages.DistributedMutex.Release.Request)
            return await DistributedMutex.Release.Handle(fiber, _req as Messages.DistributedMutex.Release.Request, cancellationToken);

        if (_req is Messages.DistributedMutex.Refresh.Request)
            return await DistributedMutex.Refresh.Handle(fiber, _req as Messages.DistributedMutex.Refresh.Request, cancellationToken);


        // Job requests. Add resolves scope itself and clears the service name for app-scope jobs
        // before queuing.
        if (_req is Messages.DistributedJobs.Add.Request)
            return await DistributedJobs.Add.Handle(fiber, _req as Messages.DistributedJobs.Add.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.RequestJob.Request)
            return await DistributedJobs.RequestJob.Handle(fiber, _req as Messages.DistributedJobs.RequestJob.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.GetJob.Request)
            return await DistributedJobs.GetJob.Handle(fiber, _req as Messages.DistributedJobs.GetJob.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.GetJobEx.Request)
            return await DistributedJobs.GetJobEx.Handle(fiber, _req as Messages.DistributedJobs.GetJobEx.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.SubmitResult.Request)
            return await DistributedJobs.SubmitResult.Handle(fiber, _req as Messages.DistributedJobs.SubmitResult.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.SubmitStatus.Request)
            return await DistributedJobs.SubmitStatus.Handle(fiber, _req as Messages.DistributedJobs.SubmitStatus.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.Manage.Request)
            return await DistributedJobs.Manage.Handle(fiber, _req as Messages.DistributedJobs.Manage.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.ManageJob.Request)
            return await DistributedJobs.ManageJob.Handle(fiber, _req as Messages.DistributedJobs.ManageJob.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.ListJobs.Request)
            return await DistributedJobs.ListJobs.Handle(fiber, _req as Messages.DistributedJobs.ListJobs.Request, cancellationToken);

        if (_req is Messages.DistributedJobs.CountJobs.Request)
            return await DistributedJobs.CountJobs.Handle(fiber, _req as Messages.DistributedJobs.CountJobs.Request, cancellationToken);


        // FSM requests follow the same pattern. The ManageFsm request type is routed to the
        // handler class spelled ManageFSM.
        if (_req is Messages.DistributedFSM.Create.Request)
            return await DistributedFSM.Create.Handle(fiber, _req as Messages.DistributedFSM.Create.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.RequestJob.Request)
            return await DistributedFSM.RequestJob.Handle(fiber, _req as Messages.DistributedFSM.RequestJob.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.SubmitResult.Request)
            return await DistributedFSM.SubmitResult.Handle(fiber, _req as Messages.DistributedFSM.SubmitResult.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.SubmitStatus.Request)
            return await DistributedFSM.SubmitStatus.Handle(fiber, _req as Messages.DistributedFSM.SubmitStatus.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.SetFsmState.Request)
            return await DistributedFSM.SetFsmState.Handle(fiber, _req as Messages.DistributedFSM.SetFsmState.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.GetFSM.Request)
            return await DistributedFSM.GetFSM.Handle(fiber, _req as Messages.DistributedFSM.GetFSM.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.Manage.Request)
            return await DistributedFSM.Manage.Handle(fiber, _req as Messages.DistributedFSM.Manage.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.ManageFsm.Request)
            return await DistributedFSM.ManageFSM.Handle(fiber, _req as Messages.DistributedFSM.ManageFsm.Request, cancellationToken);

        if (_req is Messages.DistributedFSM.CountFSMs.Request)
            return await DistributedFSM.CountFSMs.Handle(fiber, _req as Messages.DistributedFSM.CountFSMs.Request, cancellationToken);

        // Reached for any non-null message type without a branch. After the debug assertion the
        // caller still receives null, the same reply as for a null request.
        DebugEx.Assert("Unknown fiber msg received");
        return null;
    }
}
