/*
 * Builds filtered, read-only queries over the log-ray table and supplies helpers that turn entity
 * and service information into channel response objects. ApplyGetRayFilter starts from every log
 * ray and narrows it with one Where clause per supplied argument, returning the query unexecuted
 * so the caller decides when to run it. The nested DelegateCache exposes a single shared instance
 * whose methods convert runtime entity info to an Entity, attach cached service-group names to an
 * entity descriptor, and create placeholder service descriptors.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Request;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.Glow.SDK.Photons;
using static Welbelio.LamdaResultCache;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Welbelio.Services.Glow.Report.v1.API;
using System.Text.Json.Serialization;
using System.Threading.Channels;
using Welbelio.Streams;
using Welbelio.Glow.Base.Entities;
using static Welbelio.Glow.SDK.Hologram;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{       

        /// <summary>
        /// Each non-null argument adds a Where clause, and EF combines them with AND, so a call
        /// with every argument null returns all rays. No database round trip happens here; the
        /// query runs only when the caller enumerates it.
        /// </summary>
        async Task<IQueryable<LogRay>> ApplyGetRayFilter(DateTime? from, DateTime? to, LogLevel? severity, ulong? category, ulong? service, ulong? state, ulong? exception, ulong? message, ulong? apiHeader, ulong? api, ulong? callerToken, int? connectServiceGroup, int? connectServiceTarget, int? connectApiTraffic, bool? requesterIdContains, ulong? requesterId, bool? exceptionContains, bool? filterInfoMessages)
        {
            // AsNoTracking keeps loaded rays out of the change tracker, so they are read-only
            // snapshots and cannot be saved back through this context.
            var q = AsLogs.LogRays.AsNoTracking().AsQueryable();

            if (from != null)
			{
                // The bounds are compared in DateTime ticks and together require the whole ray to
                // fall inside the window; with from 10:00 and to 11:00, a ray starting at 09:59 is
                // excluded even if it stops at 10:30.
                q = q.Where(lr => lr.StartTs >= from.Value.Ticks);
			}

			if (to != null)
			{
				q = q.Where(lr => lr.StopTs <= to.Value.Ticks);
			}

			if (severity != null)
			{
				q = q.Where(lr => lr.Severity == severity.Value);
			}

			if (category != null)
			{
				q = q.Where(lr => lr.EntryMetadata.Category == category.Value);
			}

			if (service != null)
			{
				q = q.Where(lr => lr.EntryMetadata.Service == service.Value);
			}

			if (state != null)
			{
				q = q.Where(lr => lr.EntryMetadata.State == state.Value);
			}

			if (exception != null)
			{
				q = q.Where(lr => lr.EntryMetadata.Exception == exception.Value);
			}

			if (message != null)
			{
				q = q.Where(lr => lr.EntryMetadata.Message == message.Value);
			}

			if (apiHeader != null)
			{
				q = q.Where(lr => lr.ApiHeaderId == apiHeader.Value);
			}

			if (api != null)
			{
				q = q.Where(lr => lr.ApiEntry.Id == api.Value);
			}

			if (callerToken != null)
			{
				q = q.Where(lr => lr.ApiEntry.CallerTokenId == callerToken.Value);
			}

			if (connectServiceGroup != null)
			{
				q = q.Where(lr => lr.ServiceGroupId == connectServiceGroup.Value);
			}

			if (connectServiceTarget != null)
			{
				q = q.Where(lr => lr.ServiceTargetId == connectServiceTarget.Value);
			}

			if (connectApiTraffic != null)
			{
				q = q.Where(lr => lr.ServiceGroupId == connectApiTraffic.Value);
			}

			// The requester filter is driven by the boolean flag, not by requesterId being set, so
			// requesterId must carry a value whenever requesterIdContains is true.
			if (requesterIdContains == true)
			{
				q = q.Where(lr => lr.RequesterId == requesterId.Value);
			}

			if (exceptionContains == true)
			{
				// Only rays whose Exception field is nonzero survive this filter.
				q = q.Where(lr => lr.Exception != 0);
			}

			if (filterInfoMessages==true)
            {
                // The filter removes only rays that are INFO and also have a zero Exception field;
                // an INFO ray with a nonzero Exception is kept, as is any non-INFO ray.
                q = q.Where(lr => lr.Exception != 0 || lr.Severity != (int)LogLevel.INFO);
            }    
		
			return q;
        }

		private sealed partial class DelegateCache
		{
			/// <summary>
			/// The class declares no fields here, so one shared instance is enough for every
			/// caller.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();

			internal Entity ToEntity(EntityManager.EntityRuntimeInfo e)
			{
				// Id comes from Id, the text type from TypeStr, and the SDK type from Type.
				return new Entity() { Id = e.Id, Type = e.TypeStr, SdkType = e.Type };
			}

			internal async Task LoadServiceGroupsAsync(EntityDescriptor e)
			{
				var query = new ServiceGroupQuery();
				query.EntityId = e.Id;
				// Group names are cached under the entity id for ten seconds; on a miss the cache
				// calls QueryGroupNamesAsync on this query, whose EntityId has already been set.
				e.ServiceGroups = await Registry.DB_Master.ExecuteQueryCachedAsync<string, List<string>>(query.EntityId, TimespanEx.FromSeconds(10), query.QueryGroupNamesAsync, null);
				// An empty list is replaced with null, so an entity without groups reports null; a
				// null result stays null because the null-conditional comparison is false.
				if (e.ServiceGroups?.Count == 0)
				{
					e.ServiceGroups = null;
				}
			}

			/// <summary>
			/// Produces a descriptor for a service known only by its name: the id, deployment id
			/// and deployment version are zero, and the flags mark it NotDeployed.
			/// </summary>
			internal Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor CreateServiceDescriptor(string s)
			{
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor()
				{
					Id = 0,
					Name = s,
					Flags = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.eFlags.NotDeployed,
					DeploymentId = 0,
					DeploymentVersion = 0,
				};
			}
		}
    }
}
