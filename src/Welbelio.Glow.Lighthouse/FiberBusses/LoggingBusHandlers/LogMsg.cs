/*
 * Takes a batch of log messages, finds the quantum space it belongs to, and hands the batch to
 * that space's log database writer, creating the writer on first use. An unknown space or any
 * exception returns a failure that asks the sender to drop the log.
 */
using System;
using System.Collections.Immutable;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
using Welbelio.Glow.SDK.Fiber;
using static System.Net.Mime.MediaTypeNames;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

public static class LogMsg
{
	public static async Task<Response> Handle(
		global::Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.Request req,
		CancellationToken cancellationToken)
	{
		try
		{
			var _ = Registry.DB_Master;
			var entityId = req.GetEntityId();

			var qSpaceid = req.GetQuantumSpaceFence();

			// With no fence, the space id comes from the request body, and 0 if that is absent
			// too.
			if (qSpaceid == 0) qSpaceid = req.qSpace ?? 0; // use fallback for safe read

			var q = Registry.QuantumSpaces.TryGetOrDefault(qSpaceid);
			if (q == null)
			{
				return new Response
				{
					IsSuccess = false,
					DropLog = true
				};
			}

			// The sender's service name is preferred over the one in the message.
			var serviceName = req.GetServiceName() ?? req.ServiceName;

			var dbWriter = q.RayLogDBWriter ?? null;
			if (dbWriter == null)
			{
				// The writer is checked again under the lock, so concurrent first batches for one
				// space create only one writer.
				lock (q)
				{
					dbWriter = q.RayLogDBWriter ?? (q.RayLogDBWriter = new LogDBWriter(q));
				}
			}
			await dbWriter.EnqueueAsync(entityId, req.GetEntityType(), serviceName, req);

			return new Response
			{
				IsSuccess = true
			};
		}
		catch
		{
			return new Response
			{
				IsSuccess = false,
				DropLog = true
			};
		}
	}
}
