/*
 * Serves a file request on a primary lighthouse. It checks the request against the sender's fences
 * and the registry's quantum space, deployment, service and file entries, and finds the file
 * through the requested build chain. The file is read from disk under its content hash and
 * returned in one of three ways by size: from a shared memory cache, read directly, or streamed
 * over the fiber. Failures map to 400 (bad input or fence), 404 (not found), 417 (deployment or
 * hash mismatch) or 500 (exception).
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Lighthouse.FiberBusses.FileBusHandlers;

public static class FileSync
{
	/// <summary>
	/// Entry sizes are set in bytes, so the limit is 62,914,560 bytes of file data. Because
	/// SizeLimit is set, every entry added must set Size. FileSyncSimple shares this cache, and
	/// both key it by file hash.
	/// </summary>
	internal static readonly MemoryCache memoryCache = new(new MemoryCacheOptions { SizeLimit = 1024 * 1024 * 60 });
	/// <summary>
	/// Files strictly smaller than this go through the cache. The value is also the FileStream
	/// buffer size when streaming.
	/// </summary>
	public const int cacheCutOff = 65536;
	/// <summary>
	/// Files from 65,536 to 81,919 bytes are read whole on every request. Files of 81,920 bytes or
	/// more are streamed.
	/// </summary>
	public const int streamCutOff = 81920;
	/// <summary>
	/// These are lowercased enum names in Enum.GetValues order, used as key prefixes by the Prism
	/// Silver fallback below.
	/// </summary>
	private static readonly ServiceBuilds[] cachedValues_ServiceBuilds = Enum.GetValues(typeof(ServiceBuilds)).Cast<ServiceBuilds>().ToArray();
	private static string[] cachedValuesStr_ServiceBuilds =
		cachedValues_ServiceBuilds.Select(static v => v.ToString().ToLowerInvariant()).ToArray();

	public static async Task<FiberMsg?> Handle(IFiber _fiber, GetFileRequest req, CancellationToken cancellationToken)
	{
		try
		{
			if (Registry.LighthouseMode != LighthouseMode.Primary)
			{
				DebugEx.Assert("Only Lighthouse PRIMARY can process this request");
				return new GetFileResponse { StatusCode = 400 };
			}

			// The rest of the method runs as a continuation rather than synchronously inside the
			// caller's OnRx call.
			await Task.Yield();

			// The result is only dereferenced in the streaming branch.
			var fiber = _fiber as Fiber.Kaleidoscope.Fiber;
			var entityId = req.GetEntityId();
			var entityType = req.GetEntityType();
			var entityType_name = EntityNames.ToSdk(entityType);


			var qspaceFence = req.GetQuantumSpaceFence();


			var serviceFence_name = req.GetServiceName();

			var reqQspace = req.QuantumSpaceId;


			// A fence of 0 means the sender is not bound to a space. Otherwise it must equal the
			// requested id; for example, fence 7 with request 9 gives 400.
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

			// The count happens before the deployment, service and file checks, so requests
			// rejected below still count.
			MathTools.ApproximatedCount(ref qSpace.Metrics_RequestCounter);

			var qSpaceDeployId = qSpace.DeploymentId;

			// A requested DeploymentId of 0 accepts whatever deployment the space currently has.
			if (req.DeploymentId != 0 && req.DeploymentId != qSpaceDeployId)
				return new GetFileResponse { StatusCode = 417 };


			// Services are looked up by the lowercased name, while the fence check below compares
			// without regard to case.
			var serviceName = req.ServiceName?.ToLowerInvariant();
			if (string.IsNullOrWhiteSpace(req.ServiceName)) return new GetFileResponse { StatusCode = 400 };
			var serviceInfo = qSpace.Services?.TryGetOrDefault(serviceName);
			if (serviceInfo == null)
				return new GetFileResponse { StatusCode = 404 };

			if (serviceInfo.Files == null)
				return new GetFileResponse { StatusCode = 404 };

			// A null service fence means the sender is not bound to a service.
			if (serviceFence_name != null &&
				!string.Equals(serviceFence_name, req.ServiceName, StringComparison.OrdinalIgnoreCase))
			{
				DebugEx.Assert("Requested service " + req.ServiceName + " does not match fence value " + serviceFence_name);
				return new GetFileResponse { StatusCode = 400 };
			}

			var filename = req?.Filename?.ToLowerInvariant();
			if (string.IsNullOrWhiteSpace(filename))
				return new GetFileResponse { StatusCode = 400 };


			SDK.HologramDescriptors.FileInfo? finfo = null;
			string? foundBuild = null;

			// The keys tried are each build string in chain order, then ":" and the lowercased
			// filename. For example, a chain string "silver" with "Main.DLL" gives
			// "silver:main.dll". The first hit wins.
			foreach (var buildCoin in ServiceBuildChain.GetBuildChainStr(req.Build))
			{
				finfo = serviceInfo.Files.TryGetOrDefault(buildCoin + ":" + filename);
				if (finfo != null)
				{
					foundBuild = buildCoin;
					break;
				}
			}

			// This fallback applies only when the chain found nothing, and then only for Prism
			// entities asking for Silver. Every build name is tried in the cached enum order.
			if (foundBuild == null || finfo == null)
				if (entityType == "Prism" && req.Build == ServiceBuilds.Silver)
				{
					// prism devmode - silver will try to search mainly in release files
					foreach (var buildCoin in cachedValuesStr_ServiceBuilds)
					{
						if (serviceInfo.Files.TryGetValue(buildCoin + ":" + filename, out finfo))
						{
							foundBuild = buildCoin;
							break;
						}
					}
				}

			if (foundBuild == null || finfo == null)
			{
				DebugEx.TraceLog($"Requested file not found in registry (build:{req.Build}) : {req.Filename}");
				return new GetFileResponse { StatusCode = 404 };
			}

			// Files are stored by content hash, so registry entries with the same hash share one
			// .dat file.
			var fPath = EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe(
				Registry.GetDirectory_DeploymentFiles(qSpace.Id), finfo.Hash + ".dat"));

			if (!File.Exists(fPath))
			{
				DebugEx.TraceLog(
					$"Requested file not found on disk. Request:'{req.Filename}' for build:'{foundBuild}' -> Searched:'{fPath}'");
				return new GetFileResponse { StatusCode = 404 };
			}

			// The caller must already know the exact hash the registry holds for this build and
			// name.
			if (req.FileHash != finfo.Hash)
			{
				DebugEx.TraceLog("Requested file hash expectation mismatch. Request:" + req.FileHash.ClampStart(5) +
					", Hash:" + finfo.Hash.ClampStart(5));
				return new GetFileResponse { StatusCode = 417 };
			}

			FiberMsg? streamInfo = null;
			byte[]? fileData = null;

			// For example, a 10,000-byte file is cached, a 70,000-byte file is read directly, and
			// a 100,000-byte file is streamed.
			if (finfo.FileSize < cacheCutOff)
			{
				// cache factory
				fileData = await memoryCache.GetOrCreateAsync(
				key: finfo.Hash,
				factory: entry =>
				{
					// The entry drops out after two minutes without a hit, and its Size counts the
					// file bytes against the cache limit.
					entry.SlidingExpiration = TimeSpan.FromMinutes(2);
					entry.Size = finfo.FileSize;
					// ReSharper disable once ConvertClosureToMethodGroup
					return File.ReadAllBytesAsync(fPath);
				});
			}
			else if (finfo.FileSize < streamCutOff)
			{
				fileData = await File.ReadAllBytesAsync(fPath);
			}
			else
			{
				// The returned message goes back as StreamInfo. When the peer opens the stream,
				// the handler starts the file copy on a background task and returns at once, and
				// the stream is disposed after the copy. The path travels as Context, and the file
				// size is the last argument.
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
									cacheCutOff, FileOptions.SequentialScan);
								await file.CopyToAsync(_stream, _ct);
							}
						});
						return Task.CompletedTask;
					}, null, finfo.FileSize);
			}
			// Exactly one of FileData and StreamInfo is set.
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
			// Any exception raised above becomes a 500 response.
			return new GetFileResponse
			{
				StatusCode = 500
			};
		}
	}
}
