using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Extensions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles;
using Welbelio.Glow.Base.DataStructs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.DB.Master;
using Welbelio.Glow.Lighthouse.DB.Master.EFMigrations;
using Welbelio.Glow.Lighthouse.SubSystems;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.SPChannel.Channels;
using System.Linq;
using System.Linq.Expressions;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob;
using AddReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add;
using CancelReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob;
using EditReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit;
using FSMList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List;
using QSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    #region App/AppJobs

    /// <summary>
    /// Sets or clears the paused flag of a queue owned by this space. The deferred action asks for
    /// the queues to be upgraded after the save.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Response> handle_qSpace_App_AppJobs_PauseContinue(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Add);

            // The query captures this local value rather than reading the member while the query
            // is translated.
            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                var queue = await (from c in db.QuantumSpaceAppJobQueues
                             where c.Id == req.BucketId &&
                                   c.QuantumSpaceId == _qSpaceId
                             select c).FirstOrDefaultAsync(cancellationToken);

                if (queue == null)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Response()
                    {
                        Message = "Job not found.",
                        IsSuccess = false,
                    };
                }

                // The deferred action and the new paused flag are persisted in the same save. A
                // change made after the save would be lost when the context is disposed.
                queue.DeferActions.Add(new Lighthouse.DeferActions.DeferAction(Lighthouse.DeferActions.DeferAction.ExecuteAction.SelfManagedUpgradeQueues));
                queue.IsPaused = req.IsPaused;

                await db.SaveChangesDistributedAsync(cancellationToken);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Response()
                {
                    IsSuccess = true,
                };
            }
            finally
            {
                // The context is released on every path, including the early "not found" return
                // and exceptions.
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            // A permission denial notifies the admin with the space id and email. Any other
            // exception triggers the debug assertion. Both kinds are then logged.
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query job pause/continue");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Cancels one job state after confirming, through its queue and entity, that it belongs to
    /// this space.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Response> handle_qSpace_App_AppJobs_CancelJob(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Execute);

            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                // The state is looked up by id alone. Ownership is proved by the chain below:
                // state, then queue, then app data entity, then QuantumSpaceForeignKey.
                var job = await (from c in db.QuantumSpaceAppJobStates
                                 where c.Id == req.Id
                                 select c).FirstOrDefaultAsync(cancellationToken);
                if (job == null)
                {
                    // Every ownership failure gives the same message, so the caller cannot tell a
                    // missing job from one owned by another space.
                    throw new Exception(
                        $"Job {req.Id} not found or doesn't belong to current qSpaceId {qSpaceId}");
                }
                //Check if quantum space entity
                var queue = await db.QuantumSpaceAppJobQueues.FirstOrDefaultAsync(k => k.Id == job.AppJobQueueId, cancellationToken);
                if (queue == null)
                {
                    throw new Exception(
                        $"Job {req.Id} not found or doesn't belong to current qSpaceId {qSpaceId}");
                }
                    
                var slot = await (await db.GetAppDataEntitiesAsync(cancellationToken)).FirstOrDefaultAsync(k => k.Id == queue.EntityId, cancellationToken);
                
                if (slot == null)
                {
                    throw new Exception(
                        $"Job {req.Id} not found or doesn't belong to current qSpaceId {qSpaceId}");
                }

                // This is the final ownership gate. The job is cancelled only when the entity
                // belongs to this space.
                if (slot.QuantumSpaceForeignKey != qSpaceId)
                {
                    throw new Exception(
                        $"Job {req.Id} not found or doesn't belong to current qSpaceId {qSpaceId}");
                }

                // Cancelling runs through the job manager right away; no deferred action is saved
                // for it.
                await Registry.JobManager.CancelJob(req.Id, Registry.AppDistributedJobQueue);

                if (job != null)
                {
                    Log.LogInformation(
                        $"qSpaceId: {qSpaceId}; " +
                        $"UserEmail: \"{User.Email}\"; " +
                        $"Job id: \"{job.Id}\" " +
                        $"cancelled.");
                }

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Response()
                {
                    IsSuccess = true,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query job cancel job");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Creates a queue, or edits one owned by this space. Either way, the queue is bound to this
    /// space's slot entity.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Response> handle_qSpace_App_AppJobs_AddEditJob(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Add);
            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                QuantumSpaceAppJobQueue? job;
                // A null QueueId creates a new queue. A set QueueId must name a queue owned by
                // this space, or the request fails.
                if (req.QueueId != null)
                {
                    job = await (from c in db.QuantumSpaceAppJobQueues
                                   where c.Id == req.QueueId &&
                                         c.QuantumSpaceId == _qSpaceId
                                   select c).FirstOrDefaultAsync(cancellationToken);

                    if (job == null)
                    {
                        return new AddEdit.Response()
                        {
                            Message = "Job not found.",
                            IsSuccess = false,
                        };
                    }
                }
                else
                {
                    job = new QuantumSpaceAppJobQueue()
                    {
                        QuantumSpaceId = qSpaceId,
                        CreatedAt = DateTimeOffset.UtcNow,
                    };
                    // The new queue is only tracked at this point. Every early return below skips
                    // the save, so the context is disposed with the insert unsaved.
                    db.QuantumSpaceAppJobQueues.Add(job);
                }
                // A space without a slot id cannot own queues, so the request stops before
                // anything is saved.
                if (!qSpace.SlotId.HasValue)
                {
                    return new AddEdit.Response()
                    {
                        Message = "User quantum space entity not found.", //For now user quantum space  id must be a user entity id
                        IsSuccess = false,
                    };
                }
                var entity = await(await db.GetAppDataEntitiesAsync()).FirstOrDefaultAsync(k => k.Id == qSpace.SlotId.Value, cancellationToken);
                // On edit, every field is overwritten from the request. Fields the client leaves
                // unset end up as their request defaults; nothing is merged.
                job.EntityId = entity!.Id;
                job.CronExpression = req.Cron;
                job.CallbackScriptFullPath = req.CallBackScriptFullPath;
                job.Description = req.Description;
                job.EvaluationExpression = req.EvaluationExpr;
                job.MaximumExecutionTimeInSecs = req.MaxExecutionTimeSeconds;
                job.Name = req.Name;
                job.RetryIntervalInSecs = req.RetryIntervalSeconds;
                job.NextTime = req.NextRun;
                job.MaxExecCounter = req.MaxRepeatCount;
                job.ConsumerConcurrency = req.ConsumerConcurrency;
                job.MaxRetries = req.Retries;
                
                await db.SaveChangesDistributedAsync(cancellationToken);

                // For a new queue, Id is read after the save so it carries the stored key.
                return new AddEdit.Response()
                {
                    Id = job.Id,
                    IsSuccess = true,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query job add edit");

            Log.LogErrorEx(ex);
            return new AddEdit.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Queues a reschedule of a queue's steps after a delay in seconds.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob.Response> handle_qSpace_App_AppJobs_ReRunJob(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob.Request req, CancellationToken cancellationToken)
                 {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Execute);
            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                QuantumSpaceAppJobQueue? job = await (from c in db.QuantumSpaceAppJobQueues
                                                      where c.Id == req.QueueId &&
                                                            c.QuantumSpaceId == _qSpaceId
                                                      select c).FirstOrDefaultAsync(cancellationToken);

                if (job == null)
                {
                    return new ReRunJob.Response()
                    {
                        Message = "Job not found.",
                        IsSuccess = false,
                    };
                }
                // DelaySeconds becomes FromNow for the deferred reschedule. The steps are
                // rescheduled when the action runs, not inside this request.
                job.DeferActions.Add(new Lighthouse.DeferActions.DeferAction(Lighthouse.DeferActions.DeferAction.ExecuteAction.ReScheduleStepsOnJobQueue, new Lighthouse.DeferActions.ActionData.ActionReScheduleStepsOnJobQueue() { FromNow = req.DelaySeconds }));
                await db.SaveChangesDistributedAsync(cancellationToken);


                return new ReRunJob.Response()
                {
                    IsSuccess = true,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query job re run");

            Log.LogErrorEx(ex);
            return new ReRunJob.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Purges one job state, or every state of one queue, after checking ownership.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Response> handle_qSpace_App_AppJobs_Purge(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Delete);
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                // Exactly one of JobId or QueueId must be set. Setting both, or neither, falls
                // through to the error response.
                if (req.JobId != null && req.QueueId == null)
                {
                    var job = await (from c in db.QuantumSpaceAppJobStates
                                     where c.Id == req.JobId
                                     select c).FirstOrDefaultAsync(cancellationToken);

                    //Check if quantum space entity
                    if (job == null)
                    {
                        throw new Exception(
                            $"Job {req.JobId} not found or doesn't belong to current qSpaceId {qSpaceId}");
                    }

                    var queue = await (from c in db.QuantumSpaceAppJobQueues
                                       where c.Id == job.AppJobQueueId &&
                                       c.QuantumSpaceId == qSpaceId
                                       select c).FirstOrDefaultAsync(cancellationToken);

                    if (queue == null)
                    {
                        throw new Exception(
                            $"Job {req.JobId} not found or doesn't belong to current qSpaceId {qSpaceId}");
                    }

                    // The Entity navigation is not loaded by the query above, so it is loaded
                    // explicitly before its foreign key is compared.
                    await db.Entry(queue).Reference(queue => queue.Entity).LoadAsync(cancellationToken);
                    if (queue.Entity.QuantumSpaceForeignKey != qSpaceId)
                    {
                        throw new Exception(
                            $"Job {req.JobId} not found or doesn't belong to current qSpaceId {qSpaceId}");
                    }

                    // Deleting the state is a deferred action attached to the entity. It is
                    // persisted only by the save that follows.
                    job.DeferActions.Add(new Lighthouse.DeferActions.DeferAction(Lighthouse.DeferActions.DeferAction.ExecuteAction.DeleteAppJobState));
                    await db.SaveChangesDistributedAsync(cancellationToken);

                    if (job != null)
                    {
                        Log.LogInformation(
                            $"qSpaceId: {qSpaceId}; " +
                            $"UserEmail: \"{User.Email}\"; " +
                            $"Job id: \"{job.Id}\" " +
                            $"purged.");
                    }

                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Response()
                    {
                        IsSuccess = true,
                    };
                }
                else if (req.JobId == null && req.QueueId != null)
                {
                    var queue = await (from c in db.QuantumSpaceAppJobQueues
                                       where c.Id == req.QueueId &&
                                       c.QuantumSpaceId == qSpaceId
                                       select c).FirstOrDefaultAsync(cancellationToken);

                    if (queue == null)
                    {
                        throw new Exception(
                            $"Queue {req.QueueId} not found or doesn't belong to current qSpaceId {qSpaceId}");
                    }
                    await db.Entry(queue).Reference(queue => queue.Entity).LoadAsync(cancellationToken);
                    if (queue.Entity.QuantumSpaceForeignKey != qSpaceId)
                    {
                        throw new Exception(
                            $"Queue {req.QueueId} not found or doesn't belong to current qSpaceId {qSpaceId}");
                    }
                   // Clears every state of the queue through a deferred action, not by direct
                   // deletes. The queue row itself is kept.
                   queue.DeferActions.Add(new Lighthouse.DeferActions.DeferAction( Lighthouse.DeferActions.DeferAction.ExecuteAction.PurgeAllAppJobStates));
                   await db.SaveChangesDistributedAsync(cancellationToken);

                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Response()
                    {
                        IsSuccess = true,
                    };
                }
                else
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Response()
                    {
                        IsSuccess = false,
                        Message = "Either job id or queue id must be set.",
                    };
                }
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query job purge");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    #endregion

    #region Manage/Roles

    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response> handle_qSpace_Manage_Roles_List(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.ManagementRolesPermissions.View);

            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                // Roles come back in id order and only for this space.
                var roles = await (from k in db.QuantumSpaceRoles
                                   where k.QuantumSpaceId == _qSpaceId
                                   orderby k.Id
                                   select new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role()
                                   {
                                       Id = k.Id,
                                       Name = k.Name,
                                       Description = k.Description,
                                       General = k.General,
                                       Logs = k.Logs,
                                       Entities = k.Entities,
                                       Holograms = k.Holograms,
                                       Services = k.Services,
                                       Management = k.Management,
                                       Incidents = k.Incidents,
                                       Management_Jobs = k.Management_Jobs,
                                       Management_Alerts = k.Management_Alerts,
                                       Management_Users = k.Management_Users,
                                       Management_Roles = k.Management_Roles,
                                       Management_IPFiltering = k.Management_IPFiltering,
                                       App_AppFeatureFlags = k.App_AppFeatureFlags,
                                       App_AppCaches = k.App_AppCaches,
                                       App_AppJobs = k.App_AppJobs,
                                       App_AppStateMachine = k.App_AppStateMachines,
                                       CreatedAt = k.CreatedAt,
                                   }).ToListAsync();

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response()
                {
                    IsSuccess = true,
                    Roles = roles,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            // This handler neither logs failures nor notifies the admin on denial. It only asserts
            // on unexpected exceptions.
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Adds a role to this space with a normalized, unique name.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response> handle_qSpace_Manage_Roles_Add(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Request req, CancellationToken cancellationToken)
    {
        async Task log(QuantumSpaceRole role)
        {
            await LogRoleTypeLiteral(role);

            Log.LogInformation(
                $"qSpaceId: {qSpaceId}; " +
                $"UserEmail: \"{User.Email}\"; " +
                $"Role name: \"{role.Name}\"; " +
                $"Role id: \"{role.Id}\"; " +
                $"General: \"{role.General}\"; " +
                $"Logs: \"{role.Logs}\"; " +
                $"Entities: \"{role.Entities}\"; " +
                $"Holograms: \"{role.Holograms}\"; " +
                $"Services: \"{role.Services}\"; " +
                $"Management: \"{role.Management}\"; " +
                $"Incidents: \"{role.Incidents}\"; " +
                $"Management_Jobs: \"{role.Management_Jobs}\"; " +
                $"Management_Alerts: \"{role.Management_Alerts}\"; " +
                $"Management_Users: \"{role.Management_Users}\"; " +
                $"Management_Roles: \"{role.Management_Roles}\"; " +
                $"Management_IPFiltering: \"{role.Management_IPFiltering}\"; " +
                $"App_AppFeatureFlags: \"{role.App_AppFeatureFlags}\"; " +
                $"App_AppCaches: \"{role.App_AppCaches}\"; " +
                $"App_AppJobs: \"{role.App_AppJobs}\"; " +
                $"App_AppStateMachine: \"{role.App_AppStateMachines}\";");
        }

        try
        {
            await CheckPermission(QSpacePermissions.ManagementRolesPermissions.Add);

            // The name is trimmed and lower-cased before validation, so " Admin " becomes "admin".
            // The length check of at least 3 applies to this trimmed form.
            req.Name = req.Name.Trim().ToLowerInvariant();

            req.Name.ThrowIfNull(nameof(req.Name));
            req.Name.ThrowIf(s => s.IsNullOrWhiteSpace(), nameof(req.Name));
            req.Name.ThrowIf(s => s.Length < 3, nameof(req.Name));

            long _qSpaceId = qSpaceId;
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                // Duplicates are found by comparing trimmed, lower-cased stored names within this
                // space only. The same name may exist in other spaces.
                var existing = await (from k in db.QuantumSpaceRoles
                                      where k.QuantumSpaceId == _qSpaceId
                                         && k.Name.Trim().ToLower() == req.Name
                                      select k.Id).CountAsync();

                if(existing > 0)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response()
                    {
                        IsSuccess = false,
                        Message = "Role already exists."
                    };
                }

                QuantumSpaceRole role = new()
                {
                    QuantumSpaceId = _qSpaceId,
                    Name = req.Name,
                    Description = req.Description?.Trim(),
                    General = req.General,
                    Logs = req.Logs,
                    Entities = req.Entities,
                    Holograms = req.Holograms,
                    Services = req.Services,
                    Management = req.Management,
                    Incidents = req.Incidents,
                    Management_Jobs = req.Management_Jobs,
                    Management_Alerts = req.Management_Alerts,
                    Management_Users = req.Management_Users,
                    Management_Roles = req.Management_Roles,
                    Management_IPFiltering = req.Management_IPFiltering,
                    App_AppCaches = req.App_AppCaches,
                    App_AppFeatureFlags = req.App_AppFeatureFlags,
                    App_AppJobs = req.App_AppJobs,
                    App_AppStateMachines = req.App_AppStateMachines,
                };

                db.QuantumSpaceRoles.Add(role);
                await db.SaveChangesDistributedAsync();

                // Logging happens after the save so role.Id holds the stored key.
                await log(role);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response()
                {
                    IsSuccess = true,
                    Id = role.Id
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query role add");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Edits a role owned by this space. A rename forces a token reissue for the current user.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response> handle_qSpace_Manage_Roles_Edit(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Request req, CancellationToken cancellationToken)
    {
        void log(QuantumSpaceRole role)
        {
            Log.LogInformation(
                $"qSpaceId: {qSpaceId}; " +
                $"UserEmail: \"{User.Email}\"; " +
                $"Role name: \"{role.Name}\"; " +
                $"Role id: \"{role.Id}\"; " +
                $"General: \"{role.General}\"; " +
                $"Logs: \"{role.Logs}\"; " +
                $"Entities: \"{role.Entities}\"; " +
                $"Holograms: \"{role.Holograms}\"; " +
                $"Services: \"{role.Services}\"; " +
                $"Management: \"{role.Management}\"; " +
                $"Incidents: \"{role.Incidents}\"; " +
                $"Management_Jobs: \"{role.Management_Jobs}\"; " +
                $"Management_Alerts: \"{role.Management_Alerts}\"; " +
                $"Management_Users: \"{role.Management_Users}\"; " +
                $"Management_Roles: \"{role.Management_Roles}\"; " +
                $"Management_IPFiltering: \"{role.Management_IPFiltering}\"; " +
                $"App_AppFeatureFlags: \"{role.App_AppFeatureFlags}\"; " +
                $"App_AppCaches: \"{role.App_AppCaches}\"; " +
                $"App_AppJobs: \"{role.App_AppJobs}\"; " +
                $"App_AppStateMachine: \"{role.App_AppStateMachines}\";");
        }

        try
        {
            await CheckPermission(QSpacePermissions.ManagementRolesPermissions.Edit);

            req.Name = req.Name.Trim().ToLowerInvariant();

            req.Name.ThrowIfNull(nameof(req.Name));
            req.Name.ThrowIf(s => s.IsNullOrWhiteSpace(), nameof(req.Name));
            req.Name.ThrowIf(s => s.Length < 3, nameof(req.Name));

            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                var role = await (from k in db.QuantumSpaceRoles
                                  where k.Id == req.Id &&
                                        k.QuantumSpaceId == qSpaceId
                                  select k).FirstOrDefaultAsync();

                if (role == null)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
                    {
                        IsSuccess = false,
                        Message = "Role not found."
                    };
                }
                // Runs before the fields are overwritten, so it sees the role as stored.
                await LogRoleTypeLiteral(role);
                // Compared on the normalized name. A change only in case or surrounding spaces of
                // the request name does not count.
                bool didRestructure = req.Name != role.Name;

                role.Name = req.Name;
                role.Description = req.Description?.Trim();
                role.General = req.General;
                role.Logs = req.Logs;
                role.Entities = req.Entities;
                role.Holograms = req.Holograms;
                role.Services = req.Services;
                role.Management = req.Management;
                role.Incidents = req.Incidents;
                role.Management_Jobs = req.Management_Jobs;
                role.Management_Alerts = req.Management_Alerts;
                role.Management_Users = req.Management_Users;
                role.Management_Roles = req.Management_Roles;
                role.Management_IPFiltering = req.Management_IPFiltering;
                role.App_AppCaches = req.App_AppCaches;
                role.App_AppFeatureFlags = req.App_AppFeatureFlags;
                role.App_AppJobs = req.App_AppJobs;
                role.App_AppStateMachines = req.App_AppStateMachines;

                await db.SaveChangesDistributedAsync();

                log(role);

                // Only the current user's token is reissued after a rename, and only after the
                // save has succeeded.
                if (didRestructure)
                    await ThrowIssueTokenRestructureAsync([User.Id]);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
                {
                    IsSuccess = true
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query role edit");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }
    #endregion
    #region App/AppStateMachines
    /// <summary>
    /// Lists state machine buckets for one scope, with optional service names and metrics.
    /// </summary>
    public async Task<FSMList.Response> handle_qSpace_App_AppStateMachines_List(FSMList.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.View);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                // Buckets are found through the slot, so a space without a slot id cannot list
                // anything.
                if (qSpace.SlotId is not int slotId)
                {
                    return new FSMList.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                var buckets = db.GetAppFSMBuckets(slotId);

                // Only two scopes are accepted. Both restrict buckets to this space's slot and id,
                // and Service scope also matches the lower-cased service name.
                if (req.Scope == Glow.SDK.GlowAppScope.QuantumSpace)
                {
                    buckets = buckets.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.QuantumSpace &&
                        c.QuantumSpaceId == _qSpaceId);
                }
                else if (req.Scope == Glow.SDK.GlowAppScope.Service)
                {
                    // Service scope needs a service name. A missing one is rejected before any
                    // query runs.
                    if (req.ForService is null)
                    {
                        return new FSMList.Response()
                        {
                            IsSuccess = false,
                            Message = "Invalid service name"
                        };
                    }

                    string serviceNameNormalized = req.ForService.ToLowerInvariant();
                    buckets = buckets.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.Service &&
                        c.QuantumSpaceId == _qSpaceId &&
                        c.ServiceNameNormalized == serviceNameNormalized);
                }
                else
                {
                    return new FSMList.Response()
                    {
                        IsSuccess = false,
                        Message = "Unsupported scope",
                    };
                }

                // This result is cached by the second-level cache with a 5 second absolute expiry,
                // so enabled and paused flags can be up to 5 seconds old.
                var queues = await EFCachedQueryExtensions.Cacheable((from c in buckets
                                                                      orderby c.Id
                                                                      select new FSMList.Response.AppQueueDescriptor()
                                                                      {
                                                                          Id = c.Id,
                                                                          Name = c.Name,
                                                                          DisplayName = c.DisplayName,
                                                                          Description = c.Description,
                                                                          IsEnabled = c.IsEnabled,
                                                                          IsPaused = c.IsPaused,
                                                                          Scope = c.Scope,
                                                                      })
                                                                      , CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5)).ToListAsync(cancellationToken: cancellationToken);

                List<FSMList.Response.ServiceInfoDescriptor>? services = null;
                if (req.GetAvailableServices)
                {
                    // Lists each distinct normalized service name once, showing the ServiceName of
                    // one bucket in that group. This is cached for 10 seconds absolute, separately
                    // from the queue list.
                    services = await EFCachedQueryExtensions.Cacheable((from c in db.GetAppFSMBuckets(slotId).Where(c =>
                                                                            c.QuantumSpaceId == _qSpaceId &&
                                                                            c.Scope == Glow.SDK.GlowAppScope.Service &&
                                                                            c.ServiceNameNormalized != null)
                                                                        orderby c.Id
                                                                        select c)
                                                                        .GroupBy(c => c.ServiceNameNormalized)
                                                                        .Select(c => new FSMList.Response.ServiceInfoDescriptor()
                                                                        {
                                                                            Name = c.FirstOrDefault()!.ServiceName!
                                                                        })
                                                                        , CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10))
                                                                        .ToListAsync(cancellationToken: cancellationToken);
                }

                const string sysQueuePrefix = "$sys$-";
                if (req.MetricsSamples > 0)
                {
                    foreach (var queue in queues)
                    {
                        // Buckets whose name starts with "$sys$-" stay in the list but get no
                        // metrics.
                        if (queue.Name.StartsWith(sysQueuePrefix))
                            continue;

                        var metadata = await Registry.AppDistributedFSM.GetBucketMetadata(qSpaceId, forService, queue.Name, cancellationToken);
                        if (metadata is not null)
                        {
                            // With exactly one sample, only the front entry of the metrics log is
                            // sent instead of projecting the whole log.
                            if (req.MetricsSamples == 1)
                            {
                                var last = metadata.MetricsLog.FrontOrDefault();
                                queue.MetricsLog =
                                [
                                    new FSMList.Response.AppQueueDescriptor.MetricsSample()
                                    {
                                        Timestamp = last.Timestamp,
                                        Enqueues = last.Enqueues,
                                        Dequeues = last.Dequeues,
                                        DataWrite = last.DataWrite,
                                        DataRead = last.DataRead,
                                    }
                                ];
                            }
                            else
                            {
                                queue.MetricsLog = [.. metadata.MetricsLog
                                    .Select(sample => new FSMList.Response.AppQueueDescriptor.MetricsSample()
                                    {
                                        Timestamp = sample.Timestamp,
                                        Enqueues = sample.Enqueues,
                                        Dequeues = sample.Dequeues,
                                        DataWrite = sample.DataWrite,
                                        DataRead = sample.DataRead,
                                    })
                                    .TakeLast(req.MetricsSamples.Clamp(1, 200))];
                            }
                        }
                    }
                }

                return new FSMList.Response()
                {
                    IsSuccess = true,
                    Queues = queues,
                    Services = services,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            return new FSMList.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Lists state machines for one scope. For each non-system machine with a live manager, it
    /// includes its states and the jobs waiting on each state.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response> handle_qSpace_App_AppStateMachines_ListFSMs(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.View);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                var queues = db.GetAppFSMBuckets(slotId);

                if (req.Scope == Glow.SDK.GlowAppScope.QuantumSpace)
                {
                    queues = queues.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.QuantumSpace &&
                        c.QuantumSpaceId == _qSpaceId);
                }
                else if (req.Scope == Glow.SDK.GlowAppScope.Service)
                {
                    if(req.ForService is null)
                    {
                        return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response()
                        {
                            IsSuccess = false,
                            Message = "Invalid service name"
                        };
                    }

                    string serviceNameNormalized = req.ForService.ToLowerInvariant();
                    queues = queues.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.Service &&
                        c.QuantumSpaceId == _qSpaceId &&
                        c.ServiceNameNormalized == serviceNameNormalized);
                }
                else
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response()
                    {
                        IsSuccess = false,
                        Message = "Unsupported scope",
                    };
                }

                // The cache here uses a sliding 5 second expiry, so repeated requests within the
                // window keep being served the cached list.
                var response = await EFCachedQueryExtensions.Cacheable((from c in queues
                                                                        orderby c.Id
                                                                        select new ListFSMs.Response.StateMachineDescriptor()
                                                                        {
                                                                            Id = c.Id,
                                                                            Name = c.Name,
                                                                            DisplayName = c.DisplayName,
                                                                            Description = c.Description,
                                                                        })
                                                                        , CacheExpirationMode.Sliding, TimeSpan.FromSeconds(5)).ToListAsync(cancellationToken);

                const string sysFSMsPrefix = "$sys$-";
                foreach (var fsm in response)
                {
                    // Names starting with "$sys$-" stay in the result but get no States.
                    if (fsm.Name.StartsWith(sysFSMsPrefix))
                        continue;

                    var stateManager = Registry.AppDistributedFSM.GetFSMManager(forService, fsm.Name, qSpaceId, false);
                    // A null manager leaves States unset, so the client can tell "no state info"
                    // apart from an empty list.
                    if (stateManager is not null)
                    {
                        fsm.States = [];
                        Dictionary<string, Welbelio.Glow.Base.Tuple<int, DistributedFSMManager.EOperation>>? queueJoblist;
                        lock (stateManager.jobQueue.cacheSync)
                        {
                            // The job table is flattened while cacheSync is held, so the shared
                            // queue structures are only read under the lock. The per-state
                            // counting below then runs on this private copy, outside the lock.
                            queueJoblist = stateManager.jobQueue.queueJobList.SelectMany(c => c.Value.jobs.Select(c => new { s = c.Key, c = c.Value })).ToDictionary(k => k.s, k => k.c);
                        }

                        for (int i = 0; i < stateManager.states.Length; i++)
                        {
                            // States are reported with one-based indexes: states[0] is Index 1, so
                            // the third state is Index 3. InQueue lists the Key of every copied
                            // entry whose tuple Value equals that same one-based index.
                            int index = i + 1;
                            fsm.States.Add(new ListFSMs.Response.StateMachineDescriptor.StateInfo()
                            {
                                Name = stateManager.states[i],
                                Index = index,
                                InQueue = queueJoblist.Where(c => c.Value.Value == index).Select(c => c.Value.Key).ToList(),
                            });
                        }
                    }
                }

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response()
                {
                    IsSuccess = true,
                    Fsms = response,
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm list");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Deletes one bucket or a list of buckets, stopping at the first failure.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response> handle_qSpace_App_AppStateMachines_Delete(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppJobPermissions.Delete);
            var db = Registry.DB_AppData.GetDB();
            try
            {
                // Deleting is refused for a space without a slot id, before any bucket is touched.
                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                if (req.BucketIds is null)
                {
                    // With no BucketIds, the single BucketId is deleted.
                    return await DeleteBucketAsync(this.qSpace, this.User, db, req.BucketId, cancellationToken);
                }
                else
                {
                    // Buckets are deleted in order and the loop stops at the first failure.
                    // Earlier deletions stay done. An empty list succeeds without deleting
                    // anything.
                    foreach (long bucketId in req.BucketIds)
                    {
                        var r = await DeleteBucketAsync(this.qSpace, this.User, db, bucketId, cancellationToken);
                        if (!r.IsSuccess)
                            return r;
                    }

                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
                    {
                        IsSuccess = true
                    };
                }
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Returns counters, one page of items and states, and paged operation, wallet and backup logs
    /// for one bucket.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response> handle_qSpace_App_AppStateMachines_GetFSMStates(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.View);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                // These page sizes are sent back to the client so its paging matches the slices
                // returned here.
                const int statesPageSize = 20;
                const int walletRequestsPageSize = 20;
                const int walletEventsPageSize = 40;
                const int walletOperationsPageSize = 40;
                const int operationEntryLogsPageSize = 25;
                const int incrementalBackupsPageSize = 100;

                if (req.Scope == Glow.SDK.GlowAppScope.QuantumSpace)
                {
                }
                else if (req.Scope == Glow.SDK.GlowAppScope.Service)
                {
                    if (req.ForService is null)
                    {
                        return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response()
                        {
                            IsSuccess = false,
                            Message = "Invalid service name"
                        };
                    }
                }
                else
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response()
                    {
                        IsSuccess = false,
                        Message = "Unsupported scope",
                    };
                }

                // The page sizes are returned even when no metadata exists. In that case the
                // response succeeds with only these values set.
                var response = new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response()
                {
                    IsSuccess = true,
                    Pages = statesPageSize,
                    WalletRequestsPages = walletRequestsPageSize,
                    WalletEventsPages = walletEventsPageSize,
                    WalletOperationsPages = walletOperationsPageSize,
                    OperationEntryLogsPages = operationEntryLogsPageSize,
                    IncrementalBackupsPages = incrementalBackupsPageSize,
                };

                var metadata = await Registry.AppDistributedFSM.GetBucketMetadata(qSpaceId, forService, req.Name, cancellationToken);
                if (metadata is not null)
                {
                    response.Pending = metadata.Pending;
                    response.Rented = metadata.Rented;
                    response.Completed = metadata.Completed;
                    response.Failed = metadata.Failed;
                    response.Canceled = metadata.Canceled;

                    // Paging over AllItemsAndStates. With Page 2, a page size of 20 and 45 items,
                    // startIndex is 40 and endIndex is min(60, 45) = 45, so 5 items are returned.
                    // A page past the end gives startIndex >= endIndex and an empty Items list.
                    var startIndex = req.Page * statesPageSize;
                    var endIndex = Math.Min(startIndex + statesPageSize, metadata.AllItemsAndStates.Count);

                    response.Items = [];
                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var itemState = metadata.AllItemsAndStates[i];
                        response.Items.Add(new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response.ItemState()
                        {
                            Item = itemState.Item,
                            State = itemState.State.ToString(),
                        });
                    }

                    // Null page indexes default to page 0. Each list is paged with its own size
                    // from the constants above.
                    response.Ops = getMongoOps(metadata.RecentOperations, req.OperationEntryLogPageIndex ?? 0, operationEntryLogsPageSize);
                    response.WalletRequests = getMongoOps(metadata.WalletRequests, req.WalletRequestsPage ?? 0, walletRequestsPageSize);
                    response.WalletEvents = getMongoOps(metadata.WalletEvents, req.WalletEventsPage ?? 0, walletEventsPageSize);
                    response.WalletOperations = getMongoOps(metadata.WalletOperations, req.WalletOperationsPage ?? 0, walletOperationsPageSize);
                    response.IncrementalBackups = getBackupReponse(metadata.IncrementalBackups, req.IncrementalBackupsPage ?? 0, incrementalBackupsPageSize);
                    // Age of the bucket in whole seconds since it was created, with the fraction
                    // truncated by the cast.
                    response.Age = (int)(DateTimeOffset.UtcNow - metadata.CreationTime).TotalSeconds;
                }


                return response;
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm list");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Response> handle_qSpace_App_AppStateMachines_GetFSM(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.View);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                // QuantumSpace scope needs no extra input. Service scope requires ForService, and
                // any other scope is rejected.
                if (req.Scope == Glow.SDK.GlowAppScope.QuantumSpace)
                {
                }
                else if (req.Scope == Glow.SDK.GlowAppScope.Service)
                {
                    if (req.ForService is null)
                    {
                        return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Response()
                        {
                            IsSuccess = false,
                            Message = "Invalid service name"
                        };
                    }
                }
                else
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Response()
                    {
                        IsSuccess = false,
                        Message = "Unsupported scope",
                    };
                }

                var response = new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Response()
                {
                    IsSuccess = true,
                };

                var stateManager = Registry.AppDistributedFSM.GetFSMManager(forService, req.Name, qSpaceId, false);
                return response;
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm list");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Enqueues a ManageStateMachine action for this space's slot.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Response> handle_qSpace_App_AppStateMachines_PauseContinue(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.Execute);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                // Without a slot id, nothing is enqueued.
                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                var deferAction = new Lighthouse.DeferActions.DeferAction(Lighthouse.DeferActions.DeferAction.ExecuteAction.ManageStateMachine);
                // The request only enqueues the action on the app data queue under this schema.
                // Success means it was queued, not that it was applied.
                await db.DbQueueClient.Enqueue(
                    c => c
                    .AddData(
                        Registry.DB_AppData.SCHEMA,
                        deferAction.SerializeToJObject()),
                    cancellationToken: cancellationToken);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Response()
                {
                    IsSuccess = true
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm pause continue");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Enqueues a ManageStateMachine action for this space's slot.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response> handle_qSpace_App_AppStateMachines_DisableEnable(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.Execute);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                var deferAction = new Lighthouse.DeferActions.DeferAction(Lighthouse.DeferActions.DeferAction.ExecuteAction.ManageStateMachine);
                await db.DbQueueClient.Enqueue(
                    c => c
                    .AddData(
                        Registry.DB_AppData.SCHEMA,
                        deferAction.SerializeToJObject()),
                    cancellationToken: cancellationToken);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response()
                {
                    IsSuccess = true
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm disable enable");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }


    /// <summary>
    /// Enqueues a ManageStateMachine Delete action for this space's slot.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response> handle_qSpace_App_AppStateMachines_DeleteFSM(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.Execute);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                // Unlike pause and enable, this action carries the Delete data so the consumer
                // knows to remove the state machine.
                var deferAction = new Lighthouse.DeferActions.DeferAction(
                    Lighthouse.DeferActions.DeferAction.ExecuteAction.ManageStateMachine,
                    new Lighthouse.DeferActions.ActionData.ActionManageStateMachine(Lighthouse.DeferActions.ActionData.ActionManageStateMachine.EManageState.Delete));
                await db.DbQueueClient.Enqueue(
                    c => c
                    .AddData(
                        Registry.DB_AppData.SCHEMA,
                        deferAction.SerializeToJObject()),
                    cancellationToken: cancellationToken);

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response()
                {
                    IsSuccess = true
                };
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException e)
                DebugEx.Assert(ex, "Unhandled exception");
            else
                e.NotifyAdmin(
                    this.Log,
                    $"QSpace id {qSpaceId} Admin email {User.Email} query fsm delete");

            Log.LogErrorEx(ex);
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }
    #endregion
}
