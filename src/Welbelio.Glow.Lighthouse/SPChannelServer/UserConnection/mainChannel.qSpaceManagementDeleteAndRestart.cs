/*
 * Handles two management requests for a qSpace: deletion and restart. Delete checks the in-memory
 * registry and admin or owner access, then loads the database row with its domains, certificates
 * and relations. Under the registry's qSpace lock it removes the row, the registry entries, the
 * default-space setting and the data folder. After the lock it drops system-added certificates
 * that are no longer shared, cleans slot data and job logs, broadcasts a delete announcement on
 * the fiber bus and disposes the in-memory object. Restart checks basic access and forwards the
 * request through an impersonation channel, relaying that channel's result.
 */
using Certes;
using Certes.Acme;
using Certes.Acme.Resource;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class mainChannel
{
    /// <summary>
    /// Returns IsSuccess true only when the removal inside the locked section finished. Certificate
    /// and job-log cleanup errors are logged and do not change the result. Other exceptions become
    /// a failed response carrying the inner exception's message, or the exception's own message if
    /// there is none.
    /// </summary>
    private async Task<qSpaceManagement.Delete.Response> handle_qSpaceManagement_Delete(qSpaceManagement.Delete.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiberMQ = Registry.SystemFiberMQ;
            long qspaceId = req.qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var spaceInfo))
                return new qSpaceManagement.Delete.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qspaceId} does not exist"
                };

            if (!HasAdminOrOwnerAccess(user, qspaceId))
                return new qSpaceManagement.Delete.Response
                {
                    IsSuccess = false,
                    Message = "Access Denied. You are not authorized to perform this operation"
                };

            // Domains are loaded together with their certificates so the certificate cleanup after
            // the lock can still reach them from this tracked object.
            var db_qspace_query = from q in db.QuantumSpaces.Include(q => q.QuantumSpaceDomains).ThenInclude(d => d.Certificate).Include(q => q.Children).Include(q => q.Parents)
                                  where q.Id == spaceInfo.Id
                                  select q;
            var db_qspace = await db_qspace_query.FirstOrDefaultAsync();

            if (db_qspace == null)
                return new qSpaceManagement.Delete.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qspaceId} does not exist in db"
                };

            // Captured before the row is removed, so slot data can be cleaned afterwards.
            int? slotId = db_qspace.SlotId;

            // Stays false if the space disappeared between the first lookup and the lock. The
            // cleanup steps below still run, and the response then reports failure.
            bool deleted = false;

            await Registry.QuantumSpaceLocker.GetLockAsync(cancellationToken);
            try
            {
                if (Registry.QuantumSpaces.TryGetValue(qspaceId, out spaceInfo))
                {
                    try
                    {
                        // Only the first parent name is read. A non-virtual space with any parent
                        // link is refused, while virtual spaces pass whatever their parents.
                        string? hasParent = (from c in db.QuantumSpaceChildren where c.ChildId == spaceInfo.Id select c.Parent.NameProper).FirstOrDefault();
                        if (!spaceInfo.IsVirtual && hasParent != null)
                            return new qSpaceManagement.Delete.Response
                            {
                                IsSuccess = false,
                                Message = $"qSpace '{spaceInfo.Name}' is a child to virtual qSpace '{hasParent}'"
                            };

                        // The timeline entry is submitted through DB_Master before the row is
                        // removed, so it is recorded even if the removal fails.
                        await Helpers.SubmitTimelineEntry(spaceInfo.Id,
                                                          user.Id,
                                                          Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_deleted_quantum_space)
                                     .WithValue_User("user", user)
                                     .WithValue_QuantumSpace("qspace", spaceInfo)
                                     .ForDeploymentId(spaceInfo.DeploymentId)
                                     .SubmitAsync(Registry.DB_Master);

                        db.QuantumSpaces.Remove(db_qspace);
                        await db.SaveChangesAsync();

                        // Both lookup maps, by name and by id, are changed under one lock, so code
                        // locking the dictionary never sees one entry without the other.
                        lock (Registry.QuantumSpaces)
                        {
                            Registry.QuantumSpaces2.Remove(spaceInfo.Name);
                            Registry.QuantumSpaces.Remove(spaceInfo.Id);
                        }
                        // Clears the default qSpace setting when it pointed at the space being
                        // deleted.
                        if (Registry.DefaultQuantumSpace.Result == spaceInfo.Id)
                            await Registry.SetDefaultQuantumSpace(null);

                        // The row is already gone at this point, so failing to delete the folder
                        // is ignored.
                        string qspaceRootFolder = EnvironmentEx.PathCombineSafe(Registry.Configs.DataPath, "qSpaces", spaceInfo.Name);
                        if (Directory.Exists(qspaceRootFolder))
                        {
                            try { Directory.Delete(qspaceRootFolder, true); }
                            catch { }
                        }

                        // From here the delete counts as done. The steps below only update
                        // in-memory parent and child links.
                        deleted = true;

                        // Each child drops this space from its Parents, then Children is emptied,
                        // so no in-memory child still points to the deleted space.
                        foreach (var c in spaceInfo.Children)
                            c.Parents.Remove(spaceInfo);
                        spaceInfo.Children.Clear();
                    }
                    catch (Exception e)
                    {
                        // Reports failure even if SaveChangesAsync had already removed the row.
                        DebugEx.Assert(e, "Unhandled exception caught!");
                        return new qSpaceManagement.Delete.Response { IsSuccess = false, Message = e.InnerException?.Message ?? e.Message };
                    }
                }
            }
            finally
            {
                // Released in finally, so the early return and the catch above still free the
                // lock.
                Registry.QuantumSpaceLocker.ReleaseLock();
            }

            // A certificate added by "_system_" is deleted only when at most one domain row still
            // references it. For example, a count of 0 or 1 deletes it, while a count of 2 keeps
            // it.
            if (db_qspace.QuantumSpaceDomains != null)
                foreach (var domain in db_qspace.QuantumSpaceDomains)
                {
                    if (domain is { Certificate.AddedBy: "_system_" })
                        try
                        {
                            var count = await db.QuantumSpaceDomains.CountAsync(b => b.CertificateId == domain.Certificate.Id);

                            if (count <= 1)
                            {
                                db.Remove(domain.Certificate);
                                await db.SaveChangesAsync();
                            }
                        }
                        catch (Exception e)
                        {
                            DebugEx.TraceError(e, $"Failed to delete dev cert ({domain?.Certificate?.Name})");
                        }
                }

            // Slot cleanup is bounded by TimeoutAfter(30f). It has no local catch, so a failure
            // here falls to the outer catch and the method returns IsSuccess false.
            if (slotId.HasValue)
                await Helpers.CleanDataForSlot(slotId.Value).TimeoutAfter(30f);

            try
            {
                await using var dbLog = Registry.DB_Logging.GetDB();
                // ExecuteDeleteAsync deletes the matching rows directly in the logging database,
                // without loading them.
                await dbLog.JobRunLogs.Where(k => k.QuantumSpaceId == qspaceId)
                                      .ExecuteDeleteAsync();
                await dbLog.SaveChangesAsync();
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, $"Failed to delete job logs for qspace {qspaceId}");
            }

            // The announcement goes out only after a successful delete, on a broadcast routing
            // key, so other fiber listeners can drop the space.
            if (deleted && fiberMQ != null && spaceInfo != null)
            {
                var msg = new API.Internal.Lighthouse.FiberMessages.QuantumSpaceDeleteAnnouncement
                {
                    QuantumSpaceId = spaceInfo.Id
                };

                var routingKey = fiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
                await fiberMQ.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKey, msg)
                              .ConfigureAwait(false);
            }

            // Errors from disposing the in-memory space are ignored.
            try { await spaceInfo.DisposeAsync(); }
            catch { }

            // Message is left unset here, both on success and when the space vanished before the
            // lock.
            return new qSpaceManagement.Delete.Response
            {
                IsSuccess = deleted
            };
        }
        catch (Exception e)
        {
            return new qSpaceManagement.Delete.Response { IsSuccess = false, Message = e.InnerException?.Message ?? e.Message };
        }
    }

    private async Task<qSpaceManagement.Restart.Response> handle_qSpaceManagement_Restart(qSpaceManagement.Restart.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            var fiberMQ = Registry.SystemFiberMQ;
            long qspaceId = req.qSpaceId;

            await using var db = Registry.DB_Master.GetDB();

            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var spaceInfo))
                return new qSpaceManagement.Restart.Response
                {
                    IsSuccess = false,
                    Message = $"qSpace id:{qspaceId} does not exist"
                };

            // Restart needs only basic access, while delete requires admin or owner access.
            if (!await HasBasicAccessAsync(user, qspaceId))
                return new qSpaceManagement.Restart.Response
                {
                    IsSuccess = false,
                    Message = "Access Denied. You are not authorized to perform this operation"
                };

            // The channel acts as this user on the target space. await using disposes it when the
            // method exits.
            await using var impersonationChannel = await qSpaceChannel.CreateImpersonationChannel(spaceInfo, user);
            var internalResponse = await impersonationChannel.handle_qSpace_Manage_Restart(req, cancellationToken);
            // A null reply is turned into an exception, so the catch below reports it as a failed
            // response.
            if (internalResponse == null)
                throw new Exception($"Null internal response");

            return new qSpaceManagement.Restart.Response
            {
                IsSuccess = internalResponse.IsSuccess,
                Message = internalResponse.Message
            };
        }
        catch (Exception e)
        {
            return new qSpaceManagement.Restart.Response { IsSuccess = false, Message = e.InnerException?.Message ?? e.Message };
        }
    }
}
