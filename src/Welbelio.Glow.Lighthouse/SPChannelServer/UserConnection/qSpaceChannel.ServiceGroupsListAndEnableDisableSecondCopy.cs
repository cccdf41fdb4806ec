/*
 * Handles two requests on a space's channel: switching a named service on or off, and listing the
 * space's service groups. The toggle checks permission and normalizes the name. It then requires
 * the service in both the loaded space's service map and the database, and sets the flag on both
 * before saving. When a message bus exists and the space is enabled, it broadcasts the change and
 * waits before recording a timeline entry. The listing reads the space's groups from the database
 * into response descriptors. Both handlers turn exceptions into failure responses that flag
 * permission denials.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Certes;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using static Welbelio.Extensions;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using static Welbelio.Glow.API.Internal.Lighthouse.Lighthouse.qSpaceInfo.LogExport.Response;
using static Welbelio.Glow.API.Internal.Lighthouse.Lighthouse.Quantum.Redeploy.Response;
using static System.Net.Mime.MediaTypeNames;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		/// <summary>
		/// Failures come back as responses rather than exceptions; "Service not found (qs)" means
		/// the loaded space map lacks the name, while plain "Service not found" means no database
		/// row matched.
		/// </summary>
		private async Task<Response> handle_qSpace_Service_EnableDisable(Request req)
		{
			try
			{
				// A refused check throws PermissionDeniedException, which the catch block reports
				// with IsPermissionDenied set.
				await CheckPermission(ServicePermissions.EnableDisable);

				long siqsId = qSpaceId;
				// Lowercased so it can match the NameNORMALIZED column and the service map key,
				// e.g. "Web" becomes "web"; a null or empty result is rejected below.
				string? serviceName = req.ServiceName?.ToLowerInvariant().TrimOrNull();

				var myFiber = Registry.SystemFiberMQ;

				// The context is disposed when the method exits, early returns included.
				using var db = Registry.DB_Master.GetDB();

				if (string.IsNullOrEmpty(serviceName))
				{
					return new Response
					{
						IsSuccess = false,
						Message = "Invalid service name"
					};
				}

				var serviceInfo = this.qSpace.Services?.TryGetOrDefault(serviceName);
				if (serviceInfo == null)
				{
					return new Response
					{
						IsSuccess = false,
						Message = "Service not found (qs)"
					};
				}

				var service = await db.Services
					.Where(s => s.QuantumSpaceId == siqsId && s.NameNORMALIZED == serviceName)
					.FirstOrDefaultAsync();

				if (service == null)
				{
					return new Response
					{
						IsSuccess = false,
						Message = "Service not found"
					};
				}

				// The cached service info and the tracked entity are both changed;
				// SaveChangesAsync then persists only the entity.
				serviceInfo.IsEnabled = req.Enable;
				service.IsEnabled = req.Enable;
				await db.SaveChangesAsync();

				// Without a bus or with the space disabled, the change stays local to the database
				// and this process.
				if (myFiber != null && this.qSpace.IsEnabled)
				{
					// Submit to fiber
					var message = new ServiceIsEnabledChanged()
					{
						QuantumSpaceId = siqsId,
						Service = serviceName!,
						IsEnabled = req.Enable
					};

					// The broadcast token and flag select a broadcast route on the announcement
					// exchange.
					var routingKey = myFiber.BuildRoutingKey(Constants.TopicBroadcastToken, true);
					await myFiber.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKey, message);

					// Pauses half a second after sending, before the timeline entry is written and
					// the reply returned.
					await Task.Delay(500);
				}

				// The timeline records the request's name trimmed but not lowercased, so the
				// caller's casing is kept.
				await Helpers.SubmitTimelineEntry(siqsId, User.Id,
					req.Enable ? eMessages.QuantumSpace_ServiceEnabled : eMessages.QuantumSpace_ServiceDisabled)
					.WithValue_User("user", User)
					.WithValue("service", req.ServiceName.Trim())
					.WithValue_QuantumSpace("qspace", qSpace)
					.ForDeploymentId(qSpace.DeploymentId)
					.SubmitAsync(Registry.DB_Master);


				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
				{
					IsSuccess = true
				};
			}
			catch (Exception ex)
			{
				// Permission denials are expected and skip the assertion; any other exception
				// asserts. The reply prefers the inner exception's message.
				if (!(ex is PermissionDeniedException))	DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Service_Restart");

				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}

		}

		private async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Response> handle_qSpace_ServiceGroups_List()
		{
			try
			{
                var siqsId = qSpaceId;

                using var db = Registry.DB_Master.GetDB();

                // The projection runs in the query, fetching each group's entity ids and service
                // names as lists in ascending group id order.
                var serviceGroups = await db.ServiceGroups
                    .Where(group => group.QuantumSpaceId == siqsId)
                    .OrderBy(k => k.Id)
                    .Select(g =>
                        new
                        {
                            g.Id,
                            g.Name,
                            g.Description,
                            Entities = g.Entities.Select(s => s.Id).ToList(),
                            Services = g.Services.Select(s => s.Name).ToList()

                        }).ToListAsync();

                if (serviceGroups == null)
				{
					return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Response
					{
						IsSuccess = false,
						Message = "Could not get service groups from db"
					};
				}

				
				var response = new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Response
				{
					IsSuccess = true,
					ServiceGroups = new()
				};

				// Copies each projected row into a descriptor, keeping the query's id order; no
				// groups yields an empty list with success.
				foreach (var sg in serviceGroups)
				{
					var serviceGroup = new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.ServiceGroupDescriptor()
					{
						Id = sg.Id,
						Name = sg.Name,
						Description = sg.Description,
						Entities = sg.Entities,
						Services= sg.Services
                    };

					response.ServiceGroups.Add(serviceGroup);
				}

				return response;
			}
			catch (Exception ex)
			{
				// Same handling as the toggle: only non-permission exceptions assert, and the
				// inner message is preferred.
				if (!(ex is PermissionDeniedException)) DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetServiceGroups");

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List.Response
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}

	}
}
