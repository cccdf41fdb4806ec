/*
 * Sends an incident report to the Lighthouse service over the fiber message bus and returns
 * whether it was accepted. Report folds its inputs into a 64-bit key and drops a repeat of that
 * key within FloodProtectionTimeout. It then serializes the payload, sets flags, builds the
 * Request, lets the caller adjust it and awaits the reply. The timestamp table is static, shared
 * by every caller and guarded by a lock.
 */
namespace Welbelio.Glow.Base.Lighthouse
{
	using System;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport;
	using Welbelio.Glow.Fiber.Kaleidoscope;
	using Welbelio.Glow.SDK;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class IncidentReporting
	{
		private static readonly TimespanEx FloodProtectionTimeout = TimespanEx.MilliSeconds_10;
		/// <summary>
		/// Maps each report key to when a report with that key was last sent.
		/// </summary>
		private static readonly DictionaryTS<ulong, TimespanEx> flooding_protection = new();

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<bool> Report(
			Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiberMQ, long qSpaceId, IncidentTypes type,
			string title, string description, object data,
			string category,
			long? TargetUserId = null,
			long? TargetDeploymentId = null,
			string? TargetService = null,
			string? TargetModule = null,
			string? TargetAction = null,
			PhotonId? TargetPhotonId = null, 
			Action<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request>? setup = null,
			bool IsEntitySpecific = false,
			DateTime? timestamp = null
		)
		{
			// A null bus fails at once and leaves the flood table untouched.
			if (fiberMQ is null) { return false; }

			try
			{
				// XOR of every field, so identical inputs give the same key; the entity id joins
				// only when IsEntitySpecific is set, so otherwise the same incident from two
				// entities shares one key.
				var hash =
					(0ul
						^ (ulong)qSpaceId
						^ (ulong)(TargetUserId ?? 0)
						^ (ulong)((long?)type ?? 0)
						^ title.ComputeSimpleUHash64()
						^ description.ComputeSimpleUHash64()
						^ (data?.ToString()).ComputeSimpleUHash64()
						^ category.ComputeSimpleUHash64()
						^ (ulong)(TargetDeploymentId ?? 0)
						^ TargetService.ComputeSimpleUHash64()
						^ TargetModule.ComputeSimpleUHash64()
						^ TargetAction.ComputeSimpleUHash64()
						)
						^ (IsEntitySpecific ? fiberMQ.EntityId : null).ComputeSimpleUHash64();
				lock (flooding_protection)
				{
					if (
						flooding_protection.TryGetValue(hash, out TimespanEx lastTimestamp)
						&& TimespanEx.GetTimeStamp() - lastTimestamp < FloodProtectionTimeout
					)
					{
						// A repeat returns true as if sent and keeps the old timestamp, so the
						// window is measured from the last report actually sent.
						return true;
					}
					flooding_protection[hash] = TimespanEx.GetTimeStamp();
				}

				var dataType = data?.GetType().AssemblyQualifiedName_Portable();
				string? dataJson;
				// Strings are sent unchanged as the payload; if serialization throws, its message
				// text takes the payload's place so the report still goes out.
				if (data is null)
				{
					dataJson = null;
				}
				else if (data is string json)
				{
					dataJson = json;
				}
				else if (data is Exception exception)
				{
					try { dataJson = exception.ToJSON(); }
					catch (Exception serex) { dataJson = $"Exception serialization failed ({serex.Message})"; }
				}
				else
				{
					try { dataJson = data?.ToJSON(); }
					catch (Exception serex) { dataJson = $"Data serialization failed ({serex.Message})"; }
				}

				IncidentFlags flags = 0;
				if (IsEntitySpecific) { flags |= IncidentFlags.IsEntitySpecific; }
				if (data is Exception) { flags |= IncidentFlags.IsSystemError; }

				var req = new Request()
				{
					TargetQuantumSpaceId = qSpaceId,
					Flags = flags,
					Category = category,
					IncidentType = type,
					Timestamp = timestamp is { } t ? t : DateTime.UtcNow,
					Title = title,
					Description = description,
					DataType = dataType,
					Data = dataJson,
					TargetUserId = TargetUserId,
					TargetDeploymentId = TargetDeploymentId,
					TargetService = TargetService,
					TargetModule = TargetModule,
					TargetEndpoint = TargetAction,
					TargetPhotonId = TargetPhotonId ?? default,
				};
				// Runs after every field is set, so it can override any of them.
				setup?.Invoke(req);

				var resp = await fiberMQ.CallAsync(
					Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
					fiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true),
					req,
					CancellationToken.None,
					default,
					default,
					default,
					default,
					"Lighthouse"
				).ConfigureAwait(false);
				// Only a Response with IsSuccess true counts; any other reply or any thrown
				// exception gives false.
				return resp is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Response { IsSuccess: true };
			}
			catch { }
			return false;
		}

	}
}
