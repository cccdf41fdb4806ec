/*
 * Deploys a hologram to a remote qSpace in stages. It first asks the Lighthouse which file hashes
 * are already deployed, then works out which build files the remote lacks. It then opens a
 * sequential deploy channel and sends requests in a fixed order: the serialized hologram, the
 * missing files over a file-sync subchannel, the file-sync completion, optional secret loading and
 * the final deploy request. File contents come either from a packed hologram's embedded stream,
 * already compressed and located by header offsets, or from disk under a root directory,
 * compressed on the fly. Most failures come back as a DeployResults message, while cancellation
 * propagates as OperationCanceledException.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Deploy;


/// <summary>
/// Hidden from editor completion; the class has no fields, so all state for a deployment lives in
/// the locals of DeployAsync.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class Deployer
{
	/// <summary>
	/// Passing a hologramHeader with EmbeddedFiles selects embedded mode for every file; otherwise
	/// files are read from disk, with RootDir overriding each build's AssemblyRootPath. IsSuccess
	/// is only set by the final return, so every early return reports failure.
	/// </summary>
	public async Task<DeployResults> DeployAsync(NewDeploymentModes mode, string qSpaceName, AsyncChannel qSpaceChannel, Hologram hologram, long? ArchiveId, Action<string> StatusChangedCB, Action<int, float> ProgressChangedCB, CancellationToken cancellationToken, Hologram.PackedHologramHeader hologramHeader, Stream hologramEmbededFileStream, string RootDir)
	{
		Dictionary<string, Hologram.PackedHologramHeader.EmbeddedFileInfo> embeddedFileLookup = hologramHeader?.EmbeddedFiles;
		long streamStart = 0;
		Version lighthouseVersion = null;
		try
		{
			// Embedded file offsets are relative to the stream's position on entry. If reading
			// Position throws, the start stays 0.
			streamStart = hologramEmbededFileStream?.Position ?? 0;
		}
		catch { }

		cancellationToken.ThrowIfCancellationRequested();

		bool success = false;
		string messageError = null;
		long deploymentId = -1;

		SequentialChannel deployChannel = null;
		HashSet<string> DeployedFiles;

		//get all info on the remote deployed hologram
		try
		{
			StatusChangedCB($"Requesting deployed hologram for qSpace {qSpaceName}...");
			// The reply supplies the Lighthouse version, which gates the secrets step, and the
			// deployed file hashes, which drive the diff below.
			GetDeploymentInfoResponse hbodyReply = await qSpaceChannel.SendRequestAsync<GetDeploymentInfoResponse>(new GetDeploymentInfoRequest(), cancellationToken).ConfigureAwait(false);
			if (hbodyReply == null)
			{
				return new DeployResults() { Message = "Null response received from Lighthouse (GetHologram)" };
			}
			lighthouseVersion = hbodyReply.LighthouseVersion;
			DeployedFiles = hbodyReply.DeployedFiles;

			StatusChangedCB($"Received deployed hologram metadata! ( DeploymentId : {hbodyReply.DeploymentId} )");
		}
		catch (Exception e) when (e is not OperationCanceledException)
		{
			return new DeployResults() { Message = $"Failed connect to retrieve deployed hologram ({e.Message})" };
		}

		Dictionary<string, (long length, string path)> differences = [];

		// Other modes skip diffing, so differences stays empty and no file is uploaded.
		if (mode == NewDeploymentModes.FullDeploy || mode == NewDeploymentModes.PushHologramOnly)
		{
			//calculate necessary changes for deployment
			cancellationToken.ThrowIfCancellationRequested();
			foreach (HologramServiceDescriptor srv in hologram.Services)
			{
				HologramServiceDescriptor rsvc = hologram?.Services?.FirstOrDefault(s => s.Name == srv.Name);

				if (rsvc?.Builds != null)
				{
					foreach (ServiceBuildDescriptor build in rsvc.Builds)
					{
						foreach (var fi in build.Files.EmptyIfNull())
						{
							// Embedded mode: every build file must be present in the header, and
							// one missing hash aborts the whole deployment. The recorded length is
							// OriginalSize, the uncompressed size.
							if (hologramHeader != null && hologramHeader.EmbeddedFiles != null)
							{
								if (!hologramHeader.EmbeddedFiles.TryGetValue(fi.Hash, out Hologram.PackedHologramHeader.EmbeddedFileInfo embeddedFileInfo))
								{
									return new DeployResults() { Message = $"Embedded file not found '{fi.Filename}'" };
								}
								else if (!differences.ContainsKey(fi.Hash))
								{
									if (!(DeployedFiles?.Contains(fi.Hash) ?? false))
									{
										differences.Add(fi.Hash, (length: embeddedFileInfo.OriginalSize, path: $"emb://{fi.Filename}"));
									}
								}
							}
							else
							{
								// Disk mode root resolution. For example, RootDir "$$C:\out" with
								// service "Api" gives "C:\out\Api"; any other RootDir is joined
								// with the build's relative path. This throw is outside any try,
								// so it reaches the caller instead of becoming a result.
								string rootdir = build.AssemblyRootPath;
								if (RootDir != null)
								{
									if (RootDir.StartsWith("$$"))
									{
										rootdir = Path.Combine(RootDir[2..], srv.Name);
									}
									else
									{
										if (build.RelativeAssemblyRootPath == null)
										{
											throw new Exception($"No relative root filepath found for service '{srv.Name}'");
										}

										rootdir = EnvironmentEx.PathCombineSafe([RootDir, build.RelativeAssemblyRootPath]);
									}
								}
								string srcfilepath = EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe([rootdir, fi.Filename]));
								if (!File.Exists(srcfilepath))
								{
									return new DeployResults() { Message = $"File not found '{srcfilepath}'" };
								}
								// On-disk size of the uncompressed source file, used only to
								// choose the upload path.
								long compressFileLength = (new System.IO.FileInfo(srcfilepath)).Length;

								//Extract differences
								if (!differences.TryGetValue(fi.Hash, out (long length, string path) ch))
								{
									if (!(DeployedFiles?.Contains(fi.Hash) ?? false))
									{
										differences.Add(fi.Hash, (compressFileLength, srcfilepath));
									}
								}
							}
						}
					}
				}
			}
		}

		cancellationToken.ThrowIfCancellationRequested();

		try
		{
			//submit new hologram + differences
			#region Push New Hologram
			try
			{
				StatusChangedCB($"Deploying new hologram ({differences.Count} files changed)");

				cancellationToken.ThrowIfCancellationRequested();

				ChannelOpenRequest CreateChannelrequest = new()
				{
					DeploymentMode = mode,
					ArchiveId = ArchiveId
				};
				AsyncRef<string> messageRef = new();
				// Tells the Lighthouse the deployment mode and archive id. On failure the server's
				// error text arrives through messageRef.
				deployChannel = await qSpaceChannel.CreateNewChannelAsync<SequentialChannel>(CreateChannelrequest, ErrorMessage: messageRef).ConfigureAwait(false);

				if (deployChannel == null)
				{
					if (!string.IsNullOrWhiteSpace(messageRef.Value))
					{
						return new DeployResults() { Message = $"{messageRef.Value} (ChannelOpenRequest failed)" };
					}

					return new DeployResults() { Message = $"Failed to create new channel for deployment ({messageRef.Value})" };
				}

				object responsedata = deployChannel.ChannelOpenResponse.UserData;

				messageRef = null;

				cancellationToken.ThrowIfCancellationRequested();

				NewHologramRequest request = new()
				{
					Hologram = HologramTools.Serialize(hologram, true)
				};

				// The hologram is submitted before any file, and all later requests go over this
				// same deploy channel.
				var response = await deployChannel.SendRequestAsync<NewHologramResponse>(request, cancellationToken, Serializer: SPChannel.Serializers.MsgPack.Serializer).ConfigureAwait(false);

				if (response == null || !response.IsSuccess)
				{
					return new DeployResults() { Message = $"Failed to submit new hologram for deployment{Environment.NewLine}{response?.Message}" };
				}

				if (mode == NewDeploymentModes.FullDeploy || mode == NewDeploymentModes.PushHologramOnly)
				{
					cancellationToken.ThrowIfCancellationRequested();

					AsyncChannel fileSyncChannel = null;

					// open filesync channel
					FileSyncChannelOpenRequest ChannelFileSyncOpenInfo = new()
					{
						FileHashes = differences.Keys.ToHashSet()
					};
					// The subchannel is opened with the full set of hashes that will be uploaded.
					fileSyncChannel = await deployChannel.CreateNewChannelAsync<AsyncChannel>(ChannelFileSyncOpenInfo, cancellationToken: cancellationToken, NewChannelSerializer: SPChannel.Serializers.MsgPack.Serializer).ConfigureAwait(false);

					if (fileSyncChannel == null)
					{
						return new DeployResults() { Message = "Failed to open filesync channel" };
					}

					using (fileSyncChannel)
					{
						//Sending file structure differences

						cancellationToken.ThrowIfCancellationRequested();

						if (differences.Count > 0)
						{
							ProgressChangedCB?.Invoke(0, 0f);
							bool hasError = false;
							string errorMessage = null;
							int find = 0;
							// Dividing by count+1 keeps progress below 1 until everything
							// finishes. With 3 files each step adds 0.25, so it peaks at 0.75, and
							// the final report after the loop sends 1.
							float invTotalFiles = 1 / ((float)(differences.Count + 1));
							// Example: with a 4 MiB message limit this gives 4,193,280 bytes; with
							// larger limits it caps at 5 MiB.
							int maxFileSize = Math.Min(deployChannel.Connection.MaxMessageSize - 1024, 5 * 1024 * 1024); // 5MiB top, to reduce memory alloc pressure
							// Up to 16 workers share the embedded stream, and each seeks then
							// reads. The lock keeps that pair atomic so one worker's seek can't
							// move another's read.
							AsyncLocker streamLocker = new();

							// Workers share hasError and errorMessage. The first error message is
							// kept, and other workers stop at their next check instead of being
							// interrupted.
							await ParallelEx.AsyncConsumption(differences, 16, async fkv =>
							{
								if (hasError || cancellationToken.IsCancellationRequested) return;
								try
								{
									string hash = fkv.Key;

									// The threshold is compared with the uncompressed length, so
									// the compressed blob sent in one message is normally no
									// larger.
									if (fkv.Value.length <= maxFileSize)
									{
										byte[] blob;
										if (embeddedFileLookup != null && embeddedFileLookup.TryGetValue(hash, out var embinfo) && hologramEmbededFileStream != null)
										{
											//already compressed
											await streamLocker.GetLockAsync();
											try
											{
												// Size is the stored (compressed) byte count at
												// Offset past the recorded stream start.
												hologramEmbededFileStream.Position = streamStart + embinfo.Offset;
												blob = await hologramEmbededFileStream.ReadByteArrayAsync((int)embinfo.Size, cancellationToken);
											}
											finally
											{
												streamLocker.ReleaseLock();
											}
										}
										else
										{
											//need to compress ourselves
											blob = await Tools.FileSystem.ReadCompressed(fkv.Value.path, cancellationToken);
										}

										if (blob == null)
										{
											hasError = true;
											errorMessage = $"Null data when trying to send file {fkv.Value.path ?? fkv.Key}";
											return;
										}

										// Up to 20 attempts 500 ms apart. The last failure is
										// rethrown to the worker's outer catch, which flags the
										// error.
										for (int retry = 0; retry < 20; retry++)
										{
											try
											{
												if (hasError || cancellationToken.IsCancellationRequested) return;

												FileSyncUploadRequest filesyncRequest = new()
												{
													Data = blob
												};

												var reply = await fileSyncChannel.SendRequestAsync<FileSyncResponse>(filesyncRequest, cancellationToken, Serializer: SPChannel.Serializers.MsgPack.Serializer).ConfigureAwait(false);
												if (reply == null)
												{
													throw new Exception("null response received");
												}
												if (!reply.IsSuccess)
												{
													throw new Exception($"server returned fail ({reply.Message})");
												}

												//Didnt fail -> success
												break;
											}
											catch when (retry == 19)
											{
												throw;
											}
											catch
											{
												await Task.Delay(500);
											}
										}
									}
									else
									{
										//big file handling
										for (int retry = 0; retry < 20; retry++)
										{
											try
											{
												if (hasError || cancellationToken.IsCancellationRequested) return;

												//Submit file hash header
												FileSyncStreamStartRequest filehashInfo = new()
												{
													Hash = hash,
												};

												await using StreamOutChannel streamChannel = await fileSyncChannel.CreateNewChannelAsync<StreamOutChannel>(filehashInfo, cancellationToken: cancellationToken, NewChannelSerializer: SPChannel.Serializers.MsgPack.Serializer).ConfigureAwait(false);
												if (streamChannel == null)
												{
													throw new Exception($"Failed to open filesync stream channel for file '{fkv.Value.path}'");
												}

												// The await using declarations dispose the stream
												// and channel when each attempt's scope ends, which
												// closes that transfer.
												await using Stream stream = streamChannel.Stream;

												//hologram embedded files 
												if (embeddedFileLookup != null && embeddedFileLookup.TryGetValue(hash, out var embinfo) && hologramEmbededFileStream != null)
												{
													//embedded file was not yet unpacked (up to this point)

													//fast copy from fileinput stream into outputstream (raw)
													await HologramTools.CopyRawEmbeddedFileToStream(hologramEmbededFileStream, stream, streamStart, streamLocker, embinfo);

												}
												//files on disk
												else
												{
													using FileStream srcStream = new(fkv.Value.path, FileMode.Open, FileAccess.Read);
													using System.IO.Compression.DeflateStream deflate = new(stream, System.IO.Compression.CompressionLevel.Optimal, leaveOpen: true);

													await srcStream.CopyToAsync(deflate, cancellationToken);
												}

												break;
											}
											catch when (retry == 19)
											{
												throw;
											}
											catch
											{
												await Task.Delay(500);
											}
										}
									}

									// Interlocked keeps the shared counter correct across
									// concurrent workers. The progress callback may be called from
									// several threads.
									Interlocked.Increment(ref find);
									ProgressChangedCB?.Invoke(find, (find * invTotalFiles).Saturate());
								}
								catch (Exception e)
								{
									DebugEx.Assert(e, "Deploy file upload failed");
									hasError = true;
									errorMessage ??= e.Message;
								}
							}, true).ConfigureAwait(false);

							// Workers return quietly on cancellation, so it is surfaced here
							// before the error check.
							cancellationToken.ThrowIfCancellationRequested();

							if (hasError)
							{
								return new DeployResults() { Message = $"Failed to upload new files{Environment.NewLine}{errorMessage}" };
							}

							ProgressChangedCB?.Invoke(differences.Count, 1);
						}

						cancellationToken.ThrowIfCancellationRequested();

						//Confirm that Hologram is complete (can be processed)
						var filesyncCompleteResponse = await deployChannel.SendRequestAsync<FileSyncResponse>(new FileSyncCompletedRequest(), cancellationToken).ConfigureAwait(false);

						if (filesyncCompleteResponse == null || !filesyncCompleteResponse.IsSuccess)
						{
							return new DeployResults() { Message = "Failed to submit new hologram for deployment" };
						}

						await fileSyncChannel.DisposeAsyncSafe();
					}
				}

				//This syncs secrets from an external source
				//or in case of local development, syncs the secrets .json files from the local directory 
				//to lighthouseDirecotry image to be provided later to containers as secrets
				//Not necessary to check for changes here because its a simple copy-sync
				if (lighthouseVersion != null)
				{
					// Only Lighthouse versions above 1.1.3 receive LoadSecrets, and only in
					// FullDeploy or DeployNewConfigs mode. Its success and message are replaced by
					// the Deploy reply below.
					if (lighthouseVersion > new Version(1, 1, 3))
					{
						cancellationToken.ThrowIfCancellationRequested();
						if (mode == NewDeploymentModes.FullDeploy || mode == NewDeploymentModes.DeployNewConfigs)
						{ 
							StatusChangedCB("Loading secrets from Secrets Provider...");

							LoadSecretsRequest secretsRequest = new();

							var secretsReply = await deployChannel.SendRequestAsync<LoadSecretsResponse>(secretsRequest, cancellationToken).ConfigureAwait(false);

							if (secretsReply == null)
							{
								return new DeployResults() { Message = "Null response received from Lighthouse (LoadSecrets)" };
							}

							success = secretsReply.IsSuccess;
							messageError = secretsReply.Message;
						}
					}
				}

				cancellationToken.ThrowIfCancellationRequested();

				//Confirm that hologram can be deployed
				StatusChangedCB("Finalizing...");
				var deployRequest = new DeployRequest();

				// The final deploy may take long on the server, so it gets a 15-minute timeout.
				var deployReply = await deployChannel.SendRequestAsync<DeployResponse>(deployRequest, TimespanEx.FromMinutes(15), cancellationToken).ConfigureAwait(false);

				if (deployReply == null)
				{
					return new DeployResults() { Message = "Null response received from Lighthouse (Deploy)" };
				}

				success = deployReply.IsSuccess;
				messageError = deployReply.Message;
				deploymentId = deployReply.DeploymentId;
			}
			catch (Exception e) when (e is not OperationCanceledException)
			{
				// Non-cancellation errors from any step after the diff become a failure result.
				// Cancellation skips this catch and propagates.
				DebugEx.Assert(e, "Failed to deploy new hologram");

				return new DeployResults() { Message = $"Failed to deploy new hologram ({e.Message})" };
			}
			#endregion
		}
		finally
		{
			// Runs on every exit from the outer try, including returns and cancellation, and waits
			// before the deploy channel is disposed.
			await Task.Delay(500);//This gives some breath space 

			if (deployChannel != null)
			{
				await deployChannel.DisposeAsyncSafe();
			}
		}

		// Carries the Deploy reply's outcome and deployment id. The id stays -1 only if no Deploy
		// reply was read.
		return new DeployResults() { IsSuccess = success, Message = messageError, DeploymentId = deploymentId };
	}
}
