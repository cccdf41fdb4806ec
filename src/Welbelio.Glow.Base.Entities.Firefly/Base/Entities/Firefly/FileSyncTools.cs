/*
 * Brings a service's local files in line with a build's file list by fetching any missing or stale
 * file from the lighthouse over the fiber connection. Each expected file is checked on disk by
 * existence, then size, then hash. Only a file that fails a check is requested, with up to ten
 * attempts. A response either carries the bytes inline or describes a stream to read them from.
 * Every per-file callback shares one local flag, `stopFileRequests`. Any fatal outcome sets it,
 * which makes the other callbacks skip their work. The method returns true only if no callback set
 * it.
 */
using System.Collections.Frozen;
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Firefly;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using FileInfo = Welbelio.Glow.SDK.HologramDescriptors.FileInfo;

namespace Welbelio.Glow.Base.Entities.Firefly;

/// <summary>
/// Static helper class for file sync operations
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class FileSyncTools
{

    /// <summary>
    /// Sync the files of the given build
    /// </summary>
    /// <param name="fiberMQ">The fiber instance</param>
    /// <param name="QuantumSpaceId">The quantum space id</param>
    /// <param name="newDeploymentId">The new deployment id</param>
    /// <param name="ServiceName">The service name</param>
    /// <param name="build">The build descriptor</param>
    /// <param name="buildFiles">The file list</param>
    /// <param name="srvFilesDir">The service files directory</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>True if all files were synced</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static async Task<bool> SyncFiles(
        Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiberMQ,
        long QuantumSpaceId,
        long newDeploymentId,
        string ServiceName,
        ServiceBuilds build,
        List<FileInfo> buildFiles,
        string srvFilesDir,
        CancellationToken cancellationToken
    )
    {
        // Keys are local paths built by joining srvFilesDir with each entry's Filename and
        // normalizing the separators, so the callback can use the key directly as the file to
        // check and write.
        Dictionary<string, FileInfo> filesToSync = buildFiles.ToDictionaryEx(fd => EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe(srvFilesDir, fd.Filename)));

        // Shared by every callback below; once it is set, pending files are skipped and the
        // overall result becomes false.
        bool stopFileRequests = false;

        // The delegate receives one key/value pair per file, where the key is the local path and
        // the value is the expected name, size and hash.
        await filesToSync.AsyncConsumption(6, async fd =>
        {
            bool isValid;
            string fn;

            fn = fd.Key;

            // Another file has already failed fatally, so this file is left untouched.
            if (stopFileRequests) return;

            isValid = true;
            if (!File.Exists(fn))
            {
                isValid = false;
            }
            else
            {
                // The size check comes before hashing so that a file of the wrong length is
                // rejected without reading its whole content.
                if (new System.IO.FileInfo(fn).Length != fd.Value.FileSize)
                {
                    isValid = false;
                }
                else
                {
                    if ((await FileHashing.ComputeFileHashAsync(fn)) != fd.Value.Hash)
                    {
                        isValid = false;
                    }
                }
            }

            // An existing file that matches both size and hash needs no request.
            if (isValid)
            {
                return;
            }

            GetFileRequest req = new GetFileRequest()
            {
                QuantumSpaceId = QuantumSpaceId,
                DeploymentId = newDeploymentId,
                ServiceName = ServiceName,
                Filename = fd.Value.Filename,
                FileHash = fd.Value.Hash,
                Build = build,
            };


            int retry;

            // Up to ten attempts per file. A `continue` uses up one attempt, while a `break` ends
            // the loop either with success (isValid set) or after setting the stop flag.
            retry = 0;
            for (; retry < 10; retry++)
            {
                try
                {
                    // Checking the shared flag here also ends this file's retries when a sibling
                    // file fails while this one is waiting between attempts.
                    if (cancellationToken.IsCancellationRequested | stopFileRequests)
                    {
                        stopFileRequests = true;
                        break;
                    }

                    if (fiberMQ is null)
                    {
                        stopFileRequests = true;
                        break;
                    }

#pragma warning disable
                    // While disconnected, the code polls up to ten times at two-second intervals,
                    // roughly 20 seconds in all. If the connection is still down, or cancellation
                    // is requested, the callback returns directly with the stop flag set, which
                    // also skips the final error log.
                    if (!fiberMQ.IsConnected)
                    {
                        DebugEx.TraceLog($"[{ServiceName}/file.sync] No connection detected. Waiting for re-connection.... (file:'{req.Filename}')");

                        int connection_retry = 0;
                        while (connection_retry < 10)
                        {
                            if (fiberMQ.IsConnected) break;

                            if (cancellationToken.IsCancellationRequested)
                            {
                                stopFileRequests = true;
                                return;
                            }

                            await Task.Delay(2000);

                            connection_retry++;
                        }

                        if (!fiberMQ.IsConnected)
                        {
                            stopFileRequests = true;
                            return;
                        }

                        DebugEx.TraceLog($"[{ServiceName}/file.sync] Reconnection detected. Continuing sync.... (file:'{req.Filename}')");
                    }

                    DebugEx.TraceLog($"[{ServiceName}] Requesting file '{req.Filename}'");
                    // The request goes to the primary lighthouse with a 50-second timeout and the
                    // caller's cancellation token.
                    FiberMsg reqresp = await fiberMQ.CallAsync(
                        Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ExchangeName,
                        fiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                        req,
                        cancellationToken: cancellationToken,
                        Timeout: TimespanEx.FromSeconds(50)
                        );
#pragma warning restore

                    GetFileResponse? rsp = reqresp as GetFileResponse;

                    // A missing or differently typed reply is treated as transient: the code waits
                    // five seconds and uses up one attempt.
                    if (rsp is null)
                    {
                        DebugEx.TraceLog("Null response received from server!");
                        await Task.Delay(5000);
                        continue;
                    }

                    // A server error is retried after a pause rather than aborting the whole sync.
                    if (rsp.StatusCode == 500)
                    {
                        DebugEx.TraceLog("Lighthouse error! give some breathing room and retry");
                        await Task.Delay(5000);
                        continue;
                    }

                    // Codes 417, 403 and 400 are treated as fatal for the entire sync, not just
                    // this file, because retrying the same request cannot succeed.
                    if (rsp.StatusCode == 417)
                    {
                        DebugEx.TraceLog("File version mismatch! need to hail again!");
                        stopFileRequests = true;
                        break;
                    }

                    if (rsp.StatusCode == 403)
                    {
                        DebugEx.TraceLog("FileSync forbidden! need to hail again?");
                        stopFileRequests = true;
                        break;
                    }

                    if (rsp.StatusCode == 400)
                    {
                        DebugEx.TraceLog("Bad request to lighthouse, something is wrong..");
                        stopFileRequests = true;
                        break;
                    }

                    // Not-found is retried only while retry is 0 to 3. For example, on the fifth
                    // attempt retry is 4, so the sync stops, which means a persistent 404 costs
                    // five requests and about 25 seconds.
                    if (rsp.StatusCode == 404)
                    {
                        DebugEx.TraceLog("File not found for " + req.Filename);

                        await Task.Delay(5000);

                        if (retry < 4)
                        {
                            continue;
                        }

                        stopFileRequests = true;
                        break;
                    }

                    // Any other non-200 code is treated as transient and retried.
                    if (rsp.StatusCode != 200)
                    {
                        DebugEx.TraceLog($"Unknown response code '{rsp.StatusCode}' for file " + req.Filename);
                        await Task.Delay(5000);
                        continue;
                    }

                    if (rsp.FileData is null && rsp.StreamInfo is null)
                    {
                        DebugEx.TraceLog("Null rsp.FileData & rsp.StreamInfo received!");
                        await Task.Delay(2000);
                        continue;
                    }

                    // Inline data is verified against the expected size and hash before anything
                    // touches the disk, so a bad payload never overwrites the local file.
                    if (rsp.FileData is not null)
                    {
                        if (rsp.FileData.Length == fd.Value.FileSize && (FileHashing.ComputeFileHash(rsp.FileData) == fd.Value.Hash))
                        {
                            string? dir = Path.GetDirectoryName(fn);

                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            bool fileSaved = false;

                            // The write is retried up to 20 times one second apart, which covers
                            // cases such as the file being briefly locked. If every try fails, the
                            // whole sync stops.
                            int connection_retry = 0;
                            while (connection_retry < 20)
                            {
                                try
                                {
                                    await File.WriteAllBytesAsync(fn, rsp.FileData);

                                    fileSaved = true;
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    DebugEx.Assert(ex, "Exception caught while attempting to write file '" + req.Filename + "'");

                                    await Task.Delay(1000);
                                }

                                connection_retry++;
                            }

                            if (!fileSaved)
                            {
                                DebugEx.TraceLog("Could not write file " + req.Filename);
                                stopFileRequests = true;
                                break;
                            }

                            // Setting isValid before the break is what prevents the post-loop
                            // failure log for this file.
                            isValid = true;
                            break;
                        }
                        else
                        {
                            DebugEx.Assert("Invalid file received during filesync for file " + req.Filename);
                            await Task.Delay(2000);
                            continue;
                        }
                    }
                    else if (rsp.StreamInfo is not null)
                    {
                        string? dir = Path.GetDirectoryName(fn);

                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }

                        // The stream is opened with the expected length taken from the file list.
                        // A null stream is retried after five seconds.
                        Stream? stream = await fiberMQ.CreateStream(rsp.StreamInfo, StreamingDirection.In, cancellationToken, Length: fd.Value.FileSize);

                        if (stream is null)
                        {
                            DebugEx.TraceLog("Could not connect to stream for file " + req.Filename);
                            await Task.Delay(5000);
                            continue;
                        }

                        // Any old copy is removed first; a failed delete is ignored because
                        // FileMode.Create below truncates the file anyway.
                        if (File.Exists(fn))
                        {
                            try
                            {
                                File.Delete(fn);
                            }
                            catch { }
                        }

                        try
                        {
                            // The file stream is disposed in finally so that the handle is
                            // released even if the copy throws. This matters because the catch
                            // below tries to delete the partial file.
                            await using (stream)
                            {
                                var fs = new System.IO.FileStream(fn, FileMode.Create, FileAccess.Write);
                                try
                                {
                                    await stream.CopyToAsync(fs);
                                }
                                finally
                                {
                                    await fs.DisposeAsync();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugEx.TraceLog("Unhandled exception (" + ex.Message + ") while streaming in file " + req.Filename);

                            try
                            {
                                if (File.Exists(fn))
                                {
                                    File.Delete(fn);
                                }
                            }
                            catch { }

                            await Task.Delay(5000);
                            continue;
                        }

                        // Streamed data can only be verified after it is written. A size or hash
                        // mismatch deletes the file and uses up one attempt.
                        if (new System.IO.FileInfo(fn).Length != fd.Value.FileSize)
                        {
                            DebugEx.Assert($"Invalid file received during filesync (invalid file size) for file {req.Filename}, should be {fd.Value.FileSize} but received {new System.IO.FileInfo(fn).Length}");
                            await Task.Delay(2000);

                            if (File.Exists(fn))
                            {
                                try
                                {
                                    File.Delete(fn);
                                }
                                catch { }
                            }

                            continue;
                        }

                        if ((await FileHashing.ComputeFileHashAsync(fn)) != fd.Value.Hash)
                        {
                            DebugEx.Assert("Invalid file received during filesync (invalid hash) for file " + req.Filename);
                            await Task.Delay(2000);

                            if (File.Exists(fn))
                            {
                                try
                                {
                                    File.Delete(fn);
                                }
                                catch { }
                            }

                            continue;
                        }

                        isValid = true;
                        break;
                    }
                    else
                    {
                        DebugEx.Assert("Should not be here!");
                        await Task.Delay(5000);
                        continue;
                    }
                }
                catch
                {
                    // Unexpected exceptions from any step above are swallowed and retried after
                    // two seconds, using up one attempt.
                    await Task.Delay(2000);
                }
            }

            // This branch is reached only when all ten attempts ran out without a fatal condition,
            // so this file's failure alone stops the rest of the sync.
            if (!isValid && !stopFileRequests)
            {
                DebugEx.TraceError($"[Supervisor.Deploy/{QuantumSpaceId}-{ServiceName}] Failed to sync file '{req.Filename}' (all retries failed)");
                stopFileRequests = true;
            }
        }, true);

        // True only when every file was already valid or was fetched successfully.
        return !stopFileRequests;
    }
}
