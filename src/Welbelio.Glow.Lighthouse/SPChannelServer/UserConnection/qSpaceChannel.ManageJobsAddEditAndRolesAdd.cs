/*
 * Handles two management requests on a quantum-space channel connection: creating or editing a
 * job, and adding a role. Each handler checks the caller's permission first and then opens its own
 * master database context. It then trims and validates the request and rejects a name whose
 * upper-cased form is already used in the current space. Finally it writes the entity and saves.
 * Both handlers dispose the context in a finally block and return a failed response instead of
 * throwing, flagging permission denials separately and asserting on any other exception.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Exceptions;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Response> handle_qSpace_Manage_Jobs_AddEdit(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // The permission value depends on whether the request carries an Id, so creating a
                // job and editing one are checked against different job-management permission
                // values.
                await CheckPermission((QuantumSpacePermissions.ManagementJobPermissions)((req.Id.HasValue) ? 2050 : 1024));
                // The query lambdas below capture this local, so every lookup filters on the space
                // id read at this point.
                long _qSpaceId = this.qSpaceId;
                dbMasterSchemaContext dbMasterSchemaContext = Registry.DB_Master.GetDB();
                try
                {
                    // Trimming before the empty check means a name made only of spaces is rejected
                    // and no surrounding whitespace is stored.
                    req.Name = req?.Name?.TrimOrNull();
                    req.Description = req?.Description?.TrimOrNull();
                    if (string.IsNullOrWhiteSpace(req.Name))
                    {
                        throw new Exception("No name specified");
                    }
                    Job job;
                    // With no Id a fresh job is built and its creator fields are set once; with an
                    // Id the existing row is loaded and its creator fields stay untouched.
                    if (!req.Id.HasValue)
                    {
                        job = new Job
                        {
                            CreatedByUserId = User.Id,
                            CreatedDate = DateTime.UtcNow,
                        };
                    }
                    else
                    {
                        // The lookup is scoped to the current space, so an Id belonging to another
                        // space gives "Not found" just like an unknown Id.
                        job = (await dbMasterSchemaContext.Jobs.FirstOrDefaultAsync((Job k) => k.QuantumSpaceId == _qSpaceId && k.Id == req.Id));
                        if (job == null)
                        {
                            throw new Exception("Not found");
                        }
                    }
                    // These checks run after the lookup, so an edit with an unknown Id reports
                    // "Not found" before any name or category error.
                    if (!Extensions.IsCharacterSet(req.Name, Extensions.AlphaNumeric_WithUnderscore))
                    {
                        throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
                    }
                    if (req.Name.Length > 512)
                    {
                        throw new Exception($"Name too long (max:{512})");
                    }
                    // The default (zero) category and a zero sub-category are both treated as
                    // unset and refused.
                    if (req.Category == default(JobCategories))
                    {
                        throw new Exception("Job must have a category");
                    }
                    if (req.SubCategory == 0)
                    {
                        throw new Exception("Job must have a sub-category");
                    }
                    // The upper-cased name is the uniqueness key, so "daily_Backup" and
                    // "Daily_backup" both become "DAILY_BACKUP" and collide.
                    string reqKeyNameUpper = req.Name.ToUpper();
                    // A create always queries for a clash. An edit queries only when the
                    // normalized name changes, so a job can be saved again under its own name, and
                    // renaming "job_a" to "JOB_A" needs no query.
                    if ((!req.Id.HasValue || reqKeyNameUpper != job.NameNormalized) && await dbMasterSchemaContext.Jobs.AnyAsync((Job k) => k.QuantumSpaceId == _qSpaceId && k.NameNormalized == reqKeyNameUpper))
                    {
                        throw new Exception("Name already exists");
                    }
                    // Metadata is optional; when present its length may not exceed 131072.
                    if (req.Metadata != null && req.Metadata.Length > 131072)
                    {
                        throw new Exception($"Metadata size is too large ({req.Metadata.Length} bytes)");
                    }
                    // Every field is copied onto the entity for both create and edit, so an edit
                    // replaces all editable values rather than merging them.
                    job.QuantumSpaceId = _qSpaceId;
                    job.Name = req.Name;
                    job.NameNormalized = reqKeyNameUpper;
                    job.Description = req.Description?.Clamp(1024, "...");
                    job.IsEnabled = req.IsEnabled;
                    job.Category = req.Category;
                    job.SubCategory = req.SubCategory;
                    job.Flags = req.Flags;
                    job.Metadata = req.Metadata;
                    job.CronExpression = req.CronExpression;
                    // These edit fields are set on creation too, so a new job starts with its
                    // editor equal to its creator.
                    job.EditedByUserId = User.Id;
                    job.EditDate = DateTime.UtcNow;
                    // Only a new job is added. An edited job was loaded through this context and
                    // is tracked, so SaveChangesAsync writes its changes without an explicit
                    // update.
                    if (!req.Id.HasValue)
                    {
                        await dbMasterSchemaContext.Jobs.AddAsync(job);
                    }
                    await dbMasterSchemaContext.SaveChangesAsync();
                    // The id is read after the save, so a newly added job returns the id it was
                    // stored under.
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Response
                    {
                        IsSuccess = true,
                        Id = job.Id
                    };
                }
                finally
                {
                    // Runs on success and on failure, so the context is released before the catch
                    // builds its response.
                    if (dbMasterSchemaContext != null)
                    {
                        await dbMasterSchemaContext.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Permission denials are an expected outcome and are not asserted; every other
                // exception is.
                if (!(ex is PermissionDeniedException))
                {
                    DebugEx.Assert(ex, "Unhandled exception", false);
                }
                // The inner exception's message is preferred when one exists, so a wrapped error,
                // such as one from a failed save, reports the underlying cause.
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }

        /// <summary>
        /// Adds a role only; there is no edit path here. Unlike jobs, names are limited to 256
        /// characters and every request is checked for a name clash.
        /// </summary>
        private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response> handle_qSpace_Manage_Roles_Add(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A single fixed permission is required, since this handler never edits.
                await CheckPermission(QuantumSpacePermissions.ManagementRolesPermissions.Add);
                long _qSpaceId = this.qSpaceId;
                dbMasterSchemaContext dbMasterSchemaContext = Registry.DB_Master.GetDB();
                try
                {
                    req.Name = req?.Name?.TrimOrNull();
                    req.Description = req?.Description?.TrimOrNull();
                    if (string.IsNullOrWhiteSpace(req.Name))
                    {
                        throw new Exception("No name specified");
                    }
                    if (!Extensions.IsCharacterSet(req.Name, Extensions.AlphaNumeric_WithUnderscore))
                    {
                        throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
                    }
                    // The limit is 256 here, half the 512 allowed for job names.
                    if (req.Name.Length > 256)
                    {
                        throw new Exception($"Name too long (max:{256})");
                    }
                    string reqKeyNameUpper = req.Name.ToUpper();
                    // Duplicate names are compared on the upper-cased form within the current
                    // space, as for jobs.
                    if (await dbMasterSchemaContext.QuantumSpaceRoles.AnyAsync((QuantumSpaceRole k) => k.QuantumSpaceId == _qSpaceId && k.NameNormalized == reqKeyNameUpper))
                    {
                        throw new Exception("Name already exists");
                    }
                    // Each permission group on the role is copied directly from the request, and
                    // the description goes through the same 1024 clamp used for jobs.
                    QuantumSpaceRole quantumSpaceRole = new QuantumSpaceRole
                    {
                        QuantumSpaceId = _qSpaceId,
                        Name = req.Name,
                        NameNormalized = reqKeyNameUpper,
                        Description = req.Description?.Clamp(1024, "..."),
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
                        App_AppFeatureFlags = req.App_AppFeatureFlags,
                        App_AppCaches = req.App_AppCaches,
                        App_AppJobs = req.App_AppJobs,
                        App_AppStateMachines = req.App_AppStateMachine,
                        CreatedAt = DateTime.UtcNow
                    };
                    await dbMasterSchemaContext.QuantumSpaceRoles.AddAsync(quantumSpaceRole);
                    // The new role's Id is read after this save for the response.
                    await dbMasterSchemaContext.SaveChangesAsync();
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response
                    {
                        IsSuccess = true,
                        Id = quantumSpaceRole.Id
                    };
                }
                finally
                {
                    // As in the job handler, the context is disposed whether the add succeeds or
                    // throws.
                    if (dbMasterSchemaContext != null)
                    {
                        await dbMasterSchemaContext.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions other than permission denials reach the assertion; all of them
                // still become a failed response.
                if (!(ex is PermissionDeniedException))
                {
                    DebugEx.Assert(ex, "Unhandled exception", false);
                }
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
    }
}
