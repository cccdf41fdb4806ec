/*
 * Serves a file from a primary lighthouse by its content hash alone. It keeps the same quantum
 * space and deployment checks as FileSync, but skips the service, filename and build lookups and
 * the registry hash check. The size comes from the file on disk. It reuses FileSync's memory cache
 * and size cutoffs, so a small file cached by either handler is served from the cache to both.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Lighthouse.FiberBusses.FileBusHandlers;

public static class FileSyncSimple
{
	private static readonly ServiceBuilds[] cachedValues_ServiceBuilds = Enum.GetValues(typeof(ServiceBuilds)).Cast<ServiceBuilds>().ToArray();
	private static string[] cachedValuesStr_ServiceBuilds =
		cachedValues_ServiceBuilds.Select(static v => v.ToString().ToLowerInvariant()).ToArray();

#pragma warning disable 1998
	public static async Task<FiberMsg?> Handle(IFiber _fiber, GetFileSimpleRequest req, CancellationToken cancellationToken)
#pragma warning restore 1998
	{
		try
		{
			if (Registry.LighthouseMode != LighthouseMode.Primary)
			{
				DebugEx.Assert("Only Lighthouse PRIMARY can process this request");
				return new GetFileResponse { StatusCode = 400 };
			}

			var fiber = _fiber as Fiber.Kaleidoscope.Fiber;
			var entityId = req.GetEntityId();
			var entityType = req.GetEntityType();
			var entityType_name = EntityNames.ToSdk(entityType);


			var qspaceFence = req.GetQuantumSpaceFence();


			var serviceFence_name = req.GetServiceName();

			var reqQspace = req.QuantumSpaceId;


			// A fence of 0 means no fence. Otherwise the requested space must match it.
			if (qspaceFence != 0 && qspaceFence != req.QuantumSpaceId)
			{
				DebugEx.Assert($"Requested quantum space {req.QuantumSpaceId} does not match fence value {qspaceFence}");
				return new GetFileResponse { StatusCode = 400 };
			}


			var qSpace = Registry.QuantumSpaces.TryGetOrDefault(reqQspace);
			if (qSpace == null)
			{
				DebugEx.TraceLog($"Requested quantum space not found id:{reqQspace}");
				return new GetFileResponse { StatusCode = 400 };
			}

			var qSpaceDeployId = qSpace.DeploymentId;

			// A requested DeploymentId of 0 accepts any current deployment of the space.
			if (req.DeploymentId != 0 && req.DeploymentId != qSpaceDeployId)
				return new GetFileResponse { StatusCode = 417 };

			 // The hash passes through FilterCharacterSet with AlphaNumericLower and TrimOrNull
			 // before it becomes the file name. An empty result, or one longer than 10,000
			 // characters, gives 400.
			 var fhash = req.FileHash?.FilterCharacterSet(Welbelio.Extensions.AlphaNumericLower)?.TrimOrNull();
			if (string.IsNullOrEmpty(fhash) || fhash.Length > 10_000)
				return new GetFileResponse { StatusCode = 400 };

			var fPath = EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe(
				Registry.GetDirectory_DeploymentFiles(qSpace.Id), fhash + ".dat"));

			if (!File.Exists(fPath))
			{
				DebugEx.TraceLog($"Requested file not found on disk. Hash:'{fhash}' -> Searched:'{fPath}'");
				return new GetFileResponse { StatusCode = 404 };
			}

			// This is System.IO.FileInfo. The size tiers below use the length on disk, not a
			// registry value.
			var finfo = new FileInfo(fPath);

			FiberMsg? streamInfo = null;
			byte[]? fileData = null;

			// The cache key is the filtered hash, which is the same key space FileSync uses for
			// its registry hashes.
			if (finfo.Length < FileSync.cacheCutOff)
			{
				// cache factory
				fileData = await FileSync.memoryCache.GetOrCreateAsync(
				key: fhash,
				factory: entry =>
				{
					entry.SlidingExpiration = TimeSpan.FromMinutes(2);
					entry.Size = finfo.Length;
					// ReSharper disable once ConvertClosureToMethodGroup
					return File.ReadAllBytesAsync(fPath);
				});
			}
			else if (finfo.Length < FileSync.streamCutOff)
			{
				fileData = await File.ReadAllBytesAsync(fPath);
			}
			else
			{
				// The streaming works as in FileSync: the copy runs on a background task once the
				// peer opens the stream.
				streamInfo = fiber!.AcceptStream(
					Response: null,
					Direction: StreamingDirection.Out,
					Context: fPath,
					NewStreamHandler: (_ctx_fPath, _stream, _ct) =>
					{
						Task.Run(async () =>
						{
							await using (_stream)
							{
								await using var file = new FileStream(_ctx_fPath as string, FileMode.Open, FileAccess.Read, FileShare.Read,
								FileSync.cacheCutOff, FileOptions.SequentialScan);
								await file.CopyToAsync(_stream, _ct);
							}
						});
						return Task.CompletedTask;
					}, null, finfo.Length);
			}

			// A 200 carries either inline bytes or stream info, never both.
			return new FiberMsgpack
			{
				Message = new GetFileResponse
				{
					StatusCode = 200,
					FileData = fileData,
					StreamInfo = streamInfo
				}
			};
		}
		catch
		{
			// Any exception becomes a 500 response.
			return new GetFileResponse
			{
				StatusCode = 500
			};
		}
	}
}
