/*
 * Handlers on a user's space channel that open tunnels and answer service and archive requests,
 * each scoped to the channel's qSpaceId. The two tunnel handlers follow the same path: open a
 * broker-side tunnel over the system fiber, accept a TunnelChannel for the user, then link the
 * two. A debugging tunnel also broadcasts a debugger attach, and registers _debuggerDettachHandler
 * so the matching detach is broadcast when the user tunnel is disposed. The service and archive
 * handlers work on the master database, the hologram and deployment files on disk, and the fiber.
 * Apart from the archive download, which rethrows, each handler catches exceptions and turns them
 * into a denial or a failed response.
 */
using Microsoft.EntityFrameworkCore;
using EFCoreSecondLevelCacheInterceptor;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.ChannelManagement;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;
using GetServices = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices;
using OpenKaleidoscopeTunnel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel;
using OpenEntityTunnel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using eMessages = Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages;
using Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.Archives;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel
		: CustomAsyncChannel
	{
		/// <summary>
		/// Opens a Kaleidoscope tunnel for this space. A permission check and the service-name and
		/// prism-schema checks apply only to Debugging tunnels. Every failure, thrown or not, ends
		/// in DenyNewChannel with a reason.
		/// </summary>
		private async Task<ChannelOpenResponse> handle_qSpace_OpenKaleidoscopeTunnel(OpenKaleidoscopeTunnel.Request req, CancellationToken cancellationToken)
		{
			try
			{

				if (req.TunnelType == OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging)
				{
					// A denial arrives as an exception, which the catch below returns as a denied
					// channel without asserting.
					await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.AttachDebugger);
				}

				var fiber = Registry.SystemFiberMQ;

				if (fiber == null)
					return DenyNewChannel("Could not get Kaleidoscope fiber", 0);

				// These inputs are validated only after the fiber lookup, and only for Debugging
				// tunnels. Other tunnel types never read them.
				if (req.TunnelType == OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging && string.IsNullOrWhiteSpace(req.AttachingToService))
					return DenyNewChannel("Invalid service name", 0);

				if (req.TunnelType == OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging && req.Debugger_PrismSchema is null)
					return DenyNewChannel("Invalid prism schema", 0);

				var brokerTunnel = await fiber.OpenBrokerTunnel(qSpaceId).ConfigureAwait(false);
				if (brokerTunnel == null)
					return DenyNewChannel("Could not open tunnel", 0);

				// The user channel is accepted only after the broker tunnel exists, and rsp from
				// this call is the response returned on success.
				var userTunnel = AcceptNewChannel<TunnelChannel>(req, out var rsp, null);
				if (userTunnel == null)
					return DenyNewChannel("Could not get user tunnel", 0);

				// A false result means the two tunnels could not be joined, so the open is denied.
				if (!TunnelChannel.LinkChannels(userTunnel, brokerTunnel))
					return DenyNewChannel("Could not link channels", 0);

				if (req.TunnelType == OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging)
				{
					// The service name goes in Tag because the detach handler receives only the
					// channel and reads the name back from it.
					userTunnel.Tag = req.AttachingToService;

					// Disposing the user tunnel triggers the detach broadcast, which pairs with
					// the attach sent just below.
					userTunnel.Disposed += this._debuggerDettachHandler;

					// The service name is lowercased here and in the detach handler, so both
					// messages name the service the same way.
					var debuggerAttachDettachReq = new API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request()
					{
						QuantumSpaceId = qSpaceId,
						ServiceName = req.AttachingToService.ToLowerInvariant(),
						Attached = true,
						PrismSchema = req.Debugger_PrismSchema,
					};
					var topic = fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, "Prism");
					// The broadcast waits up to 5 seconds with CancellationToken.None, so the
					// caller's token cannot cut the attach short. The responses are discarded.
					await fiber.BroadcastCallAsync<API.Internal.Fiber.GenericResponse>(
						API.Internal.Fiber.EntityBus.Constants.ExchangeName,
						topic,
						debuggerAttachDettachReq, CancellationToken.None, TimespanEx.FromSeconds(5)).ConfigureAwait(false);
				}

				return rsp;
			}
			catch (Exception ex)
			{
				// Permission denials are expected, so only other exceptions trip DebugEx.Assert.
				// Both kinds end as a denial that carries the exception message.
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_OpenKaleidoscopeTunnel");

				return DenyNewChannel("Could not open channel (" + ex.Message + ")", 0);
			}
		}

		/// <summary>
		/// Runs when a debugging tunnel is disposed and broadcasts Attached = false for the service
		/// stored in its Tag. It returns quietly if the fiber is gone or the tag is empty, and
		/// TimeoutAfter(250) caps how long the broadcast is awaited.
		/// </summary>
		private async Task _debuggerDettachHandler(Channel Channel, string Message)
		{
			var fiber = Registry.SystemFiberMQ;
			if (fiber == null)
				return;

			// If Tag is not a string, the cast gives null, which the check below treats as no
			// service.
			var serviceName = (Channel.Tag as string)?.ToLowerInvariant();
			if (string.IsNullOrWhiteSpace(serviceName))
				return;

			var debuggerAttachDettachReq = new API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request()
			{
				QuantumSpaceId = qSpaceId,
				ServiceName = serviceName,
				Attached = false,
			};
			var topic = fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, "Prism");
			await fiber.BroadcastCallAsync<API.Internal.Fiber.GenericResponse>(
				API.Internal.Fiber.EntityBus.Constants.ExchangeName,
				topic,
				debuggerAttachDettachReq, CancellationToken.None).AsTask().TimeoutAfter(250);
		}

		/// <summary>
		/// Opens a tunnel to one online entity. The id is trimmed first, so " abc " becomes "abc",
		/// and an id that is empty after trimming is denied.
		/// </summary>
		private async Task<ChannelOpenResponse> handle_qSpace_OpenEntityTunnel(OpenEntityTunnel.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.EntityPermissions.OpenTunnel);

				var finalEntityId = req.EntityId?.Trim();
				if (string.IsNullOrEmpty(finalEntityId)) return DenyNewChannel("Invalid Entity Id", 0);
				var fiber = Registry.SystemFiberMQ;
				if (fiber == null) return DenyNewChannel("Could not get fiber", 0);

				// The online check against EntityManager happens before any fiber traffic, so an
				// offline entity is denied without sending a request.
				var online = Registry.EntityManager.IsOnline(finalEntityId);
				if (!online) return DenyNewChannel("Entity is not online", 0);

				var exchange = API.Internal.Fiber.EntityBus.Constants.ExchangeName;
				// The routing key is built from the entity type and id, which sends the tunnel
				// request to that single entity.
				var topic = fiber.BuildRoutingKey(req.EntityType, finalEntityId);
				var openTunnelReq = new API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel.Request()
				{
					QuantumSpaceId = qSpaceId,
				};
				// The AsyncRef receives the entity's reply to the tunnel request. When no tunnel
				// comes back, its text is put in parentheses in the denial message.
				var brokerTunnelRsp = new AsyncRef<object>();
				var brokerTunnel = await fiber.CreateTunnel(exchange, topic, openTunnelReq, CancellationToken.None, null, brokerTunnelRsp).ConfigureAwait(false);
				if (brokerTunnel is null) return DenyNewChannel("Could not open tunnel to entity " + brokerTunnelRsp?.ToString()?.WrapWithParenthesis(), 0);

				var userTunnel = AcceptNewChannel<TunnelChannel>(req, out var rsp, null);
				if (userTunnel == null)
					return DenyNewChannel("Could not get user tunnel", 0);

				if (!TunnelChannel.LinkChannels(userTunnel, brokerTunnel)) return DenyNewChannel("Could not link channels", 0);

				return rsp;
			}
			catch (Exception ex)
			{
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_OpenKaleidoscopeTunnel");

				return DenyNewChannel("Could not open channel (" + ex.Message + ")", 0);
			}
		}

		/// <summary>
		/// Lists the space's services from one of two sources. With ListRuntimeService set, it
		/// reports the names EntityManager sees as active, using fixed values: Id default,
		/// IsEnabled true and DeploymentId 0. Otherwise it reads the stored service rows.
		/// </summary>
		public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Response> handle_qSpace_GetServices(GetServices.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.List);

				// The query's closures capture this local value rather than the channel member.
				var _qSpaceId = qSpaceId;
				await using var db = Registry.DB_Master.GetDB();

				List<GetServices.ServiceDescriptor> result;
				if (req.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Request.eFlags.ListRuntimeService))
				{
					result = Registry.EntityManager.GetActiveServices(qSpaceId).Select(i => new GetServices.ServiceDescriptor()
					{
						Id = default,
						Name = i,
						IsEnabled = true,
						DeploymentId = 0,
					}).ToList();
				}
				else
				{
					// Rows are ordered by Id. The second-level cache interceptor keeps the result
					// for an absolute 25 ms, so identical calls within that window can reuse it.
					result = await db.Services
							.Where(s => s.QuantumSpaceId == _qSpaceId)
							.OrderBy(s => s.Id)
							.Select(s => new GetServices.ServiceDescriptor()
							{
								Id = s.Id,
								Name = s.Name,
								IsEnabled = s.IsEnabled,
								DeploymentId = s.DeploymentId
							}).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).ToListAsync()
						;
				}

				// The response also reports whether the whole space is disabled, alongside the
				// service list.
				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Response()
				{
					IsSuccess = true,
					IsQSpaceDisabled = !qSpace.IsEnabled,
					Services = result,
				};
			}
			catch (Exception ex)
			{
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetHologram");

				// The inner exception's message is preferred when there is one, otherwise the
				// exception's own message is used.
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}

		/// <summary>
		/// Purges archives through the Purge handler, for one hologram when HologramId is set or
		/// without an id otherwise.
		/// </summary>
		public async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Response> handle_qSpace_Archives_Delete(API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.HologramPermissions.DeleteArchive);

				var _qSpaceId = qSpaceId;
				var _holoId = req.HologramId;

				var handler = new Purge();
				await handler.PurgeAsync(qSpace, null, null, _holoId);

				// A timeline entry is written only when no hologram id was given. Purging a single
				// hologram records nothing.
				if (!_holoId.HasValue)
				{
					await Helpers.SubmitTimelineEntry(qSpaceId, this.User.Id, eMessages.user_purged_archives_for_qspace)
						.WithValue_User("user", this.User)
						.WithValue_QuantumSpace("qspace", this.qSpace)
						.SubmitAsync(Registry.DB_Master);
				}

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Response()
				{
					IsSuccess = true,
				};
			}
			catch (Exception ex)
			{
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Archives_Delete");

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}

		/// <summary>
		/// Builds a downloadable archive. It checks the hologram row, file and deployment
		/// directory, decrypts the hologram with HologramPassword, strips service secrets,
		/// re-serializes it into a temp file and returns a read stream that deletes that file once
		/// disposed. Failures are rethrown to the caller, not wrapped in a response.
		/// </summary>
		public async Task<System.IO.Stream> handle_qSpace_Archives_Download(API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Download.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.HologramPermissions.ViewArchive);

				var _qSpaceId = qSpaceId;
				var holoId = req.HologramId;

				await using var db = Registry.DB_Master.GetDB();

				// Filtering on both the space id and the hologram id means a hologram that belongs
				// to another space is reported as not found.
				var holoDbo = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(db.Holograms, h => h.Deployment)
					.Where(h => h.QuantumSpaceId == _qSpaceId && h.Id == holoId)
					.FirstOrDefaultAsync(CancellationToken.None);
				if (holoDbo == null)
					throw new Exception("Hologram not found (in db)");

				string holoPath = Registry.GetDirectory_HologramFile(qSpaceId, holoId);
				if (!System.IO.File.Exists(holoPath))
					throw new Exception("Hologram not found (file)");

				var filesDir = Registry.GetDirectory_DeploymentFiles(qSpace.Id);
				if (!Directory.Exists(filesDir))
					throw new Exception("File directory missing");

				var holo = await SDK.HologramDescriptors.HologramTools.DeserializeAsync(holoPath,
					Registry.HologramPassword);
				if (holo == null)
					throw new Exception("Could not deserialize hologram");

				// Clean up holo
				if (holo?.FireflySchema?.Services != null)
				{
					foreach (var s in holo.FireflySchema.Services)
					{
						// Secrets are cleared before re-serializing, so the downloaded archive
						// carries no service secrets.
						s.Secrets = null;
					}
				}

				// GetTempFileName creates an empty file, which the write below overwrites through
				// FileMode.Create.
				var tmpFile = Path.GetTempFileName();
				try
				{
					await using (FileStream fs = new FileStream(tmpFile, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						// The callback resolves each referenced file from its hash, so hash "ab12"
						// maps to filesDir/ab12.dat.
						SDK.HologramDescriptors.HologramTools.Serialize(holo, fs, true, null, true, (hash, filename) => Path.Combine(filesDir, hash + ".dat"));
					}

					// The temp file is reopened for reading with FileShare.Read. The wrapper's
					// dispose callback is what removes the file once the caller is done with the
					// stream.
					var stream = new CallBackOnDisposeStreamWrapper<FileStream>(
						new FileStream(tmpFile, FileMode.Open, FileAccess.Read, FileShare.Read), null, _ =>
						{
							// Deletion runs in the background. A failed delete is retried after
							// one second, up to 10 attempts, and then abandoned.
							Task.Run(async () =>
							{
								int retries = 0;
								while (retries < 10)
								{
									try
									{
										File.Delete(tmpFile);
										break;
									}
									catch
									{
										await Task.Delay(1000);
										// Ignore
									}
									retries++;
								}
							}).IgnoreWarning();
						});
					return stream;
				}
				catch
				{
					// If anything fails before the stream is handed over, the temp file is removed
					// the same way and the exception is rethrown.
					Task.Run(async () =>
					{
						int retries = 0;
						while (retries < 10)
						{
							try
							{
								if (File.Exists(tmpFile))
								{
									File.Delete(tmpFile);
								}
								break;
							}
							catch
							{
								await Task.Delay(1000);
								// Ignore
							}
							retries++;
						}
					}).IgnoreWarning();
					throw;
				}
			}
			catch (Exception ex)
			{
				// Unlike the other handlers, errors propagate to the caller, so no response object
				// reports the failure.
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Archives_Download");
				throw;
			}
		}

		/// <summary>
		/// Sends the restart to every online Firefly in parallel. If none are online, the results
		/// are empty and the call still succeeds with a null Message.
		/// </summary>
		public async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Response> handle_qSpace_Service_Restart(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.Restart);

				// the shared system fiber: not disposed here
				var fiber = Registry.SystemFiberMQ;
				if (fiber == null)
					return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Response()
					{
						IsSuccess = false,
						Message = "Could not get Fiber connection",
					};
				var exchange = API.Internal.Fiber.EntityBus.Constants.ExchangeName;

				// The entities take the restart as the ServiceRestart fiber message (the same one
				// qSpace Manage.Restart broadcasts for the whole space), addressed to this service.
				// Each online Firefly is called on its own topic: a broadcast would wait out its
				// timeout for the other entity-bus consumers, which never answer this message.
				var results = (await Task.WhenAll(Registry.EntityManager.OnlineEntities.Where(e => e.TypeStr == "Firefly").Select(async e =>
					await fiber.CallAsync(exchange, fiber.BuildRoutingKey(e.TypeStr, e.Id),
						new API.Internal.Lighthouse.FiberMessages.ServiceRestart.Request()
						{
							QuantumSpaceId = qSpaceId,
							ServiceName = req.ServiceName,
						},
						cancellationToken) as API.Internal.Lighthouse.FiberMessages.ServiceRestart.Response)))
					.Where(r => r != null).ToList();
				// A single failing entity is enough to fail the call.
				if (results.Any(r => !r.IsSuccess)) throw new Exception("Error while restarting service from entities");

				// Several entities may answer successfully, but only the first response's Message
				// is passed back.
				var result = results.FirstOrDefault();

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Response() {
					IsSuccess = true,
					Message = result?.Message,
				};
			}
			catch (Exception ex)
			{
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Service_Restart");

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}

		/// <summary>
		/// Turns a service on or off. The service must exist both in the space's in-memory Services
		/// and as a database row. Both are updated and saved, the change is announced over the
		/// fiber, and a timeline entry is written.
		/// </summary>
		public async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response> handle_qSpace_Service_EnableDisable(
			API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Request req,
			CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.EnableDisable);

				long siqsId = qSpaceId;
				// The name is lowercased and trimmed, so " MySvc " becomes "mysvc". A blank name
				// fails the empty check below either way.
				string? serviceName = req.ServiceName?.ToLowerInvariant().TrimOrNull();

				var myFiber = Registry.SystemFiberMQ;

				using var db = Registry.DB_Master.GetDB();

				if (string.IsNullOrEmpty(serviceName))
				{
					return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
					{
						IsSuccess = false,
						Message = "Invalid service name"
					};
				}

				var serviceInfo = this.qSpace.Services?.TryGetOrDefault(serviceName);
				if (serviceInfo == null)
				{
					return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
					{
						IsSuccess = false,
						Message = "Service not found (qs)"
					};
				}

				// The row is matched on NameNORMALIZED against the lowercased name, within this
				// space only.
				var service = await db.Services
					.Where(s => s.QuantumSpaceId == siqsId && s.NameNORMALIZED == serviceName)
					.FirstOrDefaultAsync();

				if (service == null)
				{
					return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
					{
						IsSuccess = false,
						Message = "Service not found"
					};
				}

				// The in-memory entry and the database row are given the same value before the row
				// is saved.
				serviceInfo.IsEnabled = req.Enable;
				service.IsEnabled = req.Enable;
				await db.SaveChangesAsync();

				// No announcement is sent when the fiber is unavailable or the space itself is
				// disabled.
				if (myFiber != null && this.qSpace.IsEnabled)
				{
					// Submit to fiber
					var message = new API.Internal.Lighthouse.FiberMessages.ServiceIsEnabledChanged()
					{
						QuantumSpaceId = siqsId,
						Service = serviceName!,
						IsEnabled = req.Enable
					};

					var routingKey = myFiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
					await myFiber.SendMessage(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKey, message);

					// Waits 500 ms after the announcement before writing the timeline entry and
					// replying.
					await Task.Delay(500);
				}

				// The timeline records the request's name trimmed but not lowercased, so the entry
				// keeps the caller's casing.
				await Helpers.SubmitTimelineEntry(siqsId, User.Id,
					req.Enable ? eMessages.user_enabled_service : eMessages.user_disabled_service)
					.WithValue_User("user", User)
					.WithValue("service", req.ServiceName.Trim())
					.WithValue_QuantumSpace("qspace", qSpace)
					.ForDeploymentId(qSpace.DeploymentId)
					.SubmitAsync(Registry.DB_Master);


				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
				{
					IsSuccess = true
				};
			}
			catch (Exception ex)
			{
				if (!(ex is PermissionDeniedException))	DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Service_EnableDisable");

				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}

	}
}
