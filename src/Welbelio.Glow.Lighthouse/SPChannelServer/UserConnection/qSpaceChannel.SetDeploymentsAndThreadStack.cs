/*
 * Handles two requests on a channel bound to one quantum space. One switches deployments on or off
 * by saving a flag in the master database and adding a timeline entry. The other asks a named
 * service on an online entity, over the system fiber, for its thread stacks and passes them back.
 * Both check a permission first. Both turn any exception into a failed response that says whether
 * permission was denied.
 */
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : Welbelio.SPChannel.Channels.CustomAsyncChannel
    {
        public async System.Threading.Tasks.Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Response> handle_qSpace_Manage_SetDeployments(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Request req, System.Threading.CancellationToken cancellationToken)
        {
            Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments.Response response;
            QuantumSpace qs;
            try
            {
                // Runs before the database context is opened, so an exception here means no record
                // is read or changed.
                await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
                // The channel's id is copied into a local, and the query lambda captures that
                // local.
                long _qSpaceId = qSpaceId;
                bool newState = req.AllowDeployments;
                dbMasterSchemaContext db = Registry.DB_Master.GetDB();
                try
                {
                    // FirstOrDefaultAsync gives null when no row has this id. No cancellation
                    // token is passed, so the query runs to completion.
                    qs = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(System.Linq.Queryable.Where(db.QuantumSpaces, (q => q.Id == _qSpaceId)));
                    if (qs == null)
                    {
                        // This early return still runs the finally block, so the context is
                        // disposed.
                        return new(){IsSuccess = false, Message = "Quantum Space not found"};
                    }
                    // The stored flag is the inverse of the request: AllowDeployments true saves
                    // DisableDeployments false, and false saves true.
                    qs.DisableDeployments = !newState;
                    await db.SaveChangesAsync();
                    // Runs only after SaveChangesAsync succeeds. newState picks the enabled or
                    // disabled message. If this submit throws, the saved flag stays, but the catch
                    // still sends a failed response.
                    await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, newState ? Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_enabled_deployments_on_quantum_space : Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_disabled_deployments_on_quantum_space).WithValue_User("user", User).WithValue_QuantumSpace("qspace", qSpace).SubmitAsync(Registry.DB_Master);
                    return new(){IsSuccess = true};
                }
                finally
                {
                    if (db != null)
                    {
                        await db.DisposeAsync();
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Permission denials skip the debug assertion; every other exception is asserted
                // before being returned.
                if (!(exception is PermissionDeniedException))
                {
                    Welbelio.DebugEx.Assert(exception, desc: "Unhandled exception");
                }
                // The inner exception's message is used if there is one, otherwise the outer
                // exception's.
                response = new(){IsSuccess = false, IsPermissionDenied = exception is PermissionDeniedException, Message = exception.InnerException?.Message ?? exception.Message};
            }
            return response;
        }

        public async System.Threading.Tasks.Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack.Response> handle_Diagnostics_CollectThreadStack(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack.Request req, System.Threading.CancellationToken cancellationToken)
        {
            Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack.Response response;
            try
            {
                await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.Diagnostics);
                Welbelio.Glow.Fiber.Kaleidoscope.Fiber fb = Registry.SystemFiberMQ;
                long? quantumSpace = req.QuantumSpace;
                long qSpaceId = this.qSpaceId;
                // Passes only when QuantumSpace has a value equal to the channel's id. With id 7,
                // a null request gives 0 == 7, which is false, so it throws; a value of 7 passes.
                // The non-short-circuit & evaluates both sides.
                if (!(quantumSpace.GetValueOrDefault() == qSpaceId & quantumSpace.HasValue))
                {
                    throw new System.Exception("Invalid quantum space");
                }
                if (!Registry.EntityManager.IsOnline(req.EntityId))
                {
                    throw new System.Exception("Entity is not online");
                }
                // Entity presence is checked first, so an offline entity reports that rather than
                // the service error.
                if (!Registry.EntityManager.IsServiceOnline(req.EntityId, this.qSpaceId, req.ServiceName))
                {
                    throw new System.Exception("Service is not online");
                }
                if (fb == null)
                {
                    throw new System.Exception("Null fiber");
                }
                Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack.Request message = new();
                string routingKey = fb.BuildRoutingKey("Firefly", req.EntityId, req.ServiceName, true);
                // The as cast turns a reply of any other type into null, which is then handled the
                // same as no reply.
                Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack.Response fb_res = await fb.CallAsync(Welbelio.Glow.API.Internal.Fiber.ServiceBus.Constants.ExchangeName, routingKey, message, cancellationToken) as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack.Response;
                if (fb_res == null)
                {
                    throw new System.Exception("could not get response from target service");
                }
                if (!fb_res.IsSuccess)
                {
                    // The target's own message is appended so the caller can see why the remote
                    // side failed.
                    throw new System.Exception("Target service failed : " + fb_res.Message);
                }
                return new(){IsSuccess = true, Threads = fb_res.Threads};
            }
            catch (System.Exception exception)
            {
                if (!(exception is PermissionDeniedException))
                {
                    Welbelio.DebugEx.Assert(exception, desc: "Unhandled exception");
                }
                response = new(){IsSuccess = false, IsPermissionDenied = exception is PermissionDeniedException, Message = exception.InnerException?.Message ?? exception.Message};
            }
            return response;
        }
    }
}
