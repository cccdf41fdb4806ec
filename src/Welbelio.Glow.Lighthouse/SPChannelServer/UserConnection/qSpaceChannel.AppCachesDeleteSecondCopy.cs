/*
 * Handles two channel requests that delete either a whole app cache or one entry of it for this
 * connection's quantum space. Each handler checks its own permission, opens the app-data database
 * and requires the space to have a slot id, because cache rows are read per slot. The cache row is
 * found by its id within this space and reduced to its normalized service name and name. Those two
 * values address the distributed cache's Delete or DeleteEntry call, whose tuple result is mapped
 * into the response. Exceptions are turned into unsuccessful responses rather than thrown to the
 * caller.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Services.Glow.Report.v1;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using System;
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response> handle_qSpace_App_AppCaches_Delete(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// This runs before any database work, so a check that throws lands in the catch
				// below and becomes a failed response.
				await CheckPermission(QuantumSpacePermissions.App_AppCachesPermissions.Group_App_AppCaches_Delete);

				await using var db = Registry.DB_AppData.GetDB();

				if(qSpace.SlotId == null)
					return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response() { IsSuccess = false, Message = "No slot id for qspace" };

				// Filtering on both the space id and the cache id means an id from another space
				// yields null, which is reported as "Cache not found".
				var key = await db.GetAppCaches(qSpace.SlotId!.Value)
					.Where(c => c.QuantumSpaceId == qSpaceId && c.Id == req.CacheId)
					.Select(c => new CacheKey<string, string>(c.ServiceNameNormalized!, c.Name!))
					.FirstOrDefaultAsync();

				if(key == null)
					return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response() { IsSuccess = false, Message = "Cache not found" };

				// Item1 of the result becomes IsSuccess and Item2 becomes the message text.
				var response = await Registry.AppDistributedCache.Delete(qSpaceId, key!.ServiceNameNormalized, key!.Name, cancellationToken: cancellationToken);

				return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response() { IsSuccess = response.Item1, Message = response.Item2 };
			}
			catch (Exception ex)
			{
				// A permission denial is treated as an expected outcome, so only other exceptions
				// reach the debug assertion.
				if (!(ex is PermissionDeniedException))
					DebugEx.Assert(ex, "Unhandled exception");

				// When the exception wraps another, the inner exception's message is preferred.
				return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete.Response() { IsSuccess = false, IsPermissionDenied = ex is PermissionDeniedException, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}

		public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Response> handle_qSpace_App_AppCaches_DeleteEntry(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.App_AppCachesPermissions.Group_App_AppCaches_DeleteEntry);

				// The member value is copied into a local, and the query lambda below captures
				// that local.
				var qSpaceId = this.qSpaceId;

				await using var db = Registry.DB_AppData.GetDB();

				if(qSpace.SlotId == null)
					return new()
					{
						IsSuccess = false,
						IsPermissionDenied = false,
						Message = "No slot id for qspace"
					};

				// The lookup matches the one in Delete, but it fills CacheKey2 through an object
				// initializer.
				var key = await db.GetAppCaches(qSpace.SlotId!.Value)
					.Where(c => c.QuantumSpaceId == qSpaceId && c.Id == req.CacheId)
					.Select(c => new CacheKey2<string, string>()
					{
						ServiceNameNormalized = c.ServiceNameNormalized!,
						Name = c.Name!
					})
					.FirstOrDefaultAsync();

				if(key == null)
					return new()
					{
						IsSuccess = false,
						IsPermissionDenied = false,
						Message = "Cache not found"
					};

				// The entry key comes straight from the request, and Item3 of the result carries
				// the permission-denied flag.
				var response = await Registry.AppDistributedCache.DeleteEntry(qSpaceId, key!.ServiceNameNormalized, key!.Name, req.EntryKey, cancellationToken: cancellationToken);

				// Unlike Delete, Item2 is returned as FailReason, and Message is left unset on
				// this path.
				return new()
				{
					IsSuccess = response.Item1,
					IsPermissionDenied = response.Item3,
					FailReason = response.Item2
				};
			}
			catch (Exception ex)
			{
				if (!(ex is PermissionDeniedException))
					DebugEx.Assert(ex, "Unhandled exception");

				return new()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}
	}
}
