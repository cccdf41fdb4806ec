using System.IO;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using DeployMsgs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deploy;
using SdkHologram = Welbelio.Glow.SDK.Hologram;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel
{
    /// <summary>
    /// State of one deployment pushed by the Deployer over the deploy channel: the submitted
    /// hologram, the files it still waits for and the file-sync sub channel that receives them
    /// (the file-sync requests themselves are handled by HandleDeployRequestAsync).
    /// </summary>
    private sealed partial class DeployRequestContext
    {
        public NewDeploymentModes mode;
        public long? archiveId;

        public SdkHologram? hologram;
        /// <summary>Hashes of every build file the submitted hologram references.</summary>
        public HashSet<string>? userHologramFiles;
        /// <summary>Hashes announced by the file-sync channel open and not received yet (lock it).</summary>
        public readonly HashSet<string> fileHashesToReceive = new();
        public string? filesDir;
        public AsyncChannel? fileSyncChannel;
        /// <summary>Background copies of streamed files (lock it); each yields false on a hash mismatch.</summary>
        public readonly List<Task<bool>> awaitingStreams = new();
        public int filesReceived;
        public volatile bool hadError;
        public bool fileSyncCompleted;
    }

    /// <summary>
    /// Serves the SequentialChannel accepted for a deployment (see
    /// handle_qSpace_Deploy_ChannelOpenRequest). The Deployer sends, in this order:
    /// NewHologramRequest, a FileSyncChannelOpenRequest whose channel receives the missing files
    /// (FullDeploy / PushHologramOnly), FileSyncCompletedRequest, LoadSecretsRequest and finally
    /// DeployRequest. One deployment runs at a time per space (DeploymentLocker).
    /// </summary>
    private async Task DeployRequestHandler(IConnection Connection, SequentialChannel Channel, object Request)
    {
        var openRequest = Request as DeployMsgs.ChannelOpenRequest;
        var ctx = new DeployRequestContext()
        {
            mode = openRequest?.DeploymentMode ?? NewDeploymentModes.FullDeploy,
            archiveId = openRequest?.ArchiveId,
        };

        var space = qSpace;
        if (space == null || !space.DeploymentLocker.TryGetLock())
        {
            Channel.DisposeSafe();
            return;
        }

        try
        {
            // The file uploads run on the file-sync channel, so this channel may stay silent for a
            // long time between FileSyncChannelOpenRequest and FileSyncCompletedRequest.
            var idleLimit = DateTime.UtcNow.AddMinutes(30);
            while (!Channel.IsDisposed && DateTime.UtcNow < idleLimit)
            {
                object? req;
                try
                {
                    req = (await Channel.GetRequest<object>(TimespanEx.FromMinutes(1)).ConfigureAwait(false)).request;
                }
                catch (TimeoutException)
                {
                    continue;
                }
                if (req == null)
                    continue;
                idleLimit = DateTime.UtcNow.AddMinutes(30);

                object rsp = req switch
                {
                    DeployMsgs.NewHologramRequest r => deploy_NewHologram(ctx, r),
                    DeployMsgs.FileSyncChannelOpenRequest r => deploy_OpenFileSyncChannel(ctx, Channel, r),
                    DeployMsgs.FileSyncCompletedRequest => await deploy_FileSyncCompleted(ctx).ConfigureAwait(false),
                    DeployMsgs.LoadSecretsRequest => new DeployMsgs.LoadSecretsResponse() { IsSuccess = false, Message = "No secrets provider is configured for this quantum space" },
                    DeployMsgs.DeployRequest => await deploy_Finalize(ctx).ConfigureAwait(false),
                    _ => new DeployMsgs.FileSyncResponse() { IsSuccess = false, Message = $"Unexpected request {req.GetType().Name}" },
                };

                await Channel.SendResponseAsync(req, rsp).ConfigureAwait(false);

                if (req is DeployMsgs.DeployRequest)
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception in deploy channel");
        }
        finally
        {
            ctx.fileSyncChannel?.DisposeSafe();
            space.DeploymentLocker.ReleaseLock();
        }
    }

    private static DeployMsgs.NewHologramResponse deploy_NewHologram(DeployRequestContext ctx, DeployMsgs.NewHologramRequest req)
    {
        var hologram = req.Hologram == null ? null : HologramTools.Deserialize(req.Hologram);
        if (hologram == null)
            return new DeployMsgs.NewHologramResponse() { IsSuccess = false, Message = "Invalid hologram" };

        ctx.hologram = hologram;
        ctx.userHologramFiles = hologram.Services.EmptyIfNull()
            .Where(s => s != null)
            .SelectMany(s => s.Builds.EmptyIfNull())
            .SelectMany(b => b.Files.EmptyIfNull())
            .Select(f => f.Hash)
            .Where(h => !string.IsNullOrEmpty(h))
            .ToHashSet();

        return new DeployMsgs.NewHologramResponse() { IsSuccess = true };
    }

    private Welbelio.SPChannel.Messages.ChannelManagement.ChannelOpenResponse deploy_OpenFileSyncChannel(DeployRequestContext ctx, SequentialChannel channel, DeployMsgs.FileSyncChannelOpenRequest req)
    {
        if (ctx.hologram == null || ctx.userHologramFiles == null)
            return channel.DenyNewChannel("No hologram submitted", 1);
        if (ctx.fileSyncChannel != null)
            return channel.DenyNewChannel("File sync channel already open", 1);

        ctx.filesDir = Registry.GetDirectory_DeploymentFiles(qSpaceId);
        Directory.CreateDirectory(ctx.filesDir);

        lock (ctx.fileHashesToReceive)
        {
            // Only files of the submitted hologram are accepted.
            foreach (var hash in req.FileHashes.EmptyIfNull())
                if (ctx.userHologramFiles.Contains(hash))
                    ctx.fileHashesToReceive.Add(hash);
        }

        var fileSyncChannel = channel.AcceptNewChannel<AsyncChannel>(req, Welbelio.SPChannel.Serializers.MsgPack.Serializer, out var rsp);
        if (fileSyncChannel == null)
            return channel.DenyNewChannel("Could not open file sync channel", 1);

        fileSyncChannel.OnRequestReceived = ctx.HandleDeployRequestAsync;
        ctx.fileSyncChannel = fileSyncChannel;
        return rsp;
    }

    private async Task<DeployMsgs.FileSyncResponse> deploy_FileSyncCompleted(DeployRequestContext ctx)
    {
        if (ctx.hologram == null || ctx.userHologramFiles == null)
            return new DeployMsgs.FileSyncResponse() { IsSuccess = false, Message = "No hologram submitted" };

        Task<bool>[] streams;
        lock (ctx.awaitingStreams)
            streams = ctx.awaitingStreams.ToArray();
        foreach (var t in streams)
        {
            try
            {
                if (!await t.ConfigureAwait(false))
                    ctx.hadError = true;
            }
            catch
            {
                ctx.hadError = true;
            }
        }

        if (ctx.hadError)
            return new DeployMsgs.FileSyncResponse() { IsSuccess = false, Message = "Some files failed to transfer" };

        // Every file of the hologram must now be present, sent now or kept from an earlier
        // deployment.
        var filesDir = ctx.filesDir ?? Registry.GetDirectory_DeploymentFiles(qSpaceId);
        var missing = ctx.userHologramFiles.Count(h => !File.Exists(Path.Combine(filesDir, h + ".dat")));
        if (missing > 0)
            return new DeployMsgs.FileSyncResponse() { IsSuccess = false, Message = $"{missing} file(s) of the hologram are missing" };

        ctx.fileSyncCompleted = true;
        return new DeployMsgs.FileSyncResponse() { IsSuccess = true };
    }

    /// <summary>
    /// Stores the hologram (row and file) and, except for PushHologramOnly, makes it the space's
    /// new deployment: a Deployment row, the space's DeploymentId/Version, the in-memory space,
    /// a timeline entry and a NewDeploymentAnnouncement to the entities.
    /// </summary>
    private async Task<DeployMsgs.DeployResponse> deploy_Finalize(DeployRequestContext ctx)
    {
        try
        {
            long _qSpaceId = qSpaceId;
            var hologram = ctx.hologram;

            if (hologram == null && ctx.mode == NewDeploymentModes.FromArchive && ctx.archiveId.HasValue)
            {
                var archiveFile = Registry.GetDirectory_HologramFile(_qSpaceId, ctx.archiveId.Value);
                if (File.Exists(archiveFile))
                    hologram = await HologramTools.DeserializeAsync(archiveFile, Registry.HologramPassword).ConfigureAwait(false);
            }
            if (hologram == null)
                return new DeployMsgs.DeployResponse() { IsSuccess = false, Message = "No hologram submitted" };

            if ((ctx.mode == NewDeploymentModes.FullDeploy || ctx.mode == NewDeploymentModes.PushHologramOnly) && !ctx.fileSyncCompleted)
                return new DeployMsgs.DeployResponse() { IsSuccess = false, Message = "File sync not completed" };

            await using var db = Registry.DB_Master.GetDB();

            var qspaceRow = await db.QuantumSpaces.FirstOrDefaultAsync(q => q.Id == _qSpaceId).ConfigureAwait(false);
            if (qspaceRow == null)
                return new DeployMsgs.DeployResponse() { IsSuccess = false, Message = "Could not find qspace!" };

            var now = DateTime.UtcNow;
            var holoRow = new Hologram()
            {
                QuantumSpaceId = _qSpaceId,
                CompileTimestamp = hologram.CompileTimestamp,
                CompilerVersion = hologram.CompilerVersion,
                Description = hologram.Description,
                Git_Branch = hologram.Git?.Branch,
                Git_CommitId = hologram.Git?.CommitId,
                SDK_Compatibility_Version = hologram.SDK_Compatibility_Version,
                AddedAt = now,
            };
            db.Holograms.Add(holoRow);
            await db.SaveChangesAsync().ConfigureAwait(false);

            Deployment? deployment = null;
            if (ctx.mode != NewDeploymentModes.PushHologramOnly)
            {
                deployment = new Deployment()
                {
                    HologramId = holoRow.Id,
                    QuantumSpaceId = _qSpaceId,
                    QuantumSpaceType = (int)qspaceRow.Type,
                    EnvironmentName = qspaceRow.EnvironmentName,
                    Description = hologram.Description,
                    Timestamp = now,
                };
                db.Deployments.Add(deployment);
                await db.SaveChangesAsync().ConfigureAwait(false);

                qspaceRow.DeploymentId = deployment.Id;
                qspaceRow.DeploymentVersion++;
                deployment.DeploymentVersion = qspaceRow.DeploymentVersion;
                await db.SaveChangesAsync().ConfigureAwait(false);

                hologram.DeploymentId = deployment.Id;
                hologram.DeploymentVersion = qspaceRow.DeploymentVersion;
                hologram.DeploymentTimestamp = now;

                // The space keeps one Service row per service name (found by NameNORMALIZED, as
                // the service handlers look them up); a redeploy moves it to the new hologram and
                // deployment and keeps its IsEnabled and groups.
                var spaceServices = await db.Services.Where(s => s.QuantumSpaceId == _qSpaceId).ToListAsync().ConfigureAwait(false);
                foreach (var srv in hologram.Services.EmptyIfNull().Where(s => !string.IsNullOrWhiteSpace(s?.Name)))
                {
                    var normName = srv.Name.ToLowerInvariant();
                    var row = spaceServices.FirstOrDefault(s => s.NameNORMALIZED == normName);
                    if (row == null)
                        db.Services.Add(row = new Service() { QuantumSpaceId = _qSpaceId, NameNORMALIZED = normName, IsEnabled = true });
                    row.Name = srv.Name;
                    row.AssemblyFileName = srv.AssemblyFileName;
                    row.HologramId = holoRow.Id;
                    row.DeploymentId = deployment.Id;
                    row.DeploymentVersion = qspaceRow.DeploymentVersion;
                    row.Modified = now;
                }
                await db.SaveChangesAsync().ConfigureAwait(false);
            }

            hologram.Id = holoRow.Id;
            hologram.QuantumSpaceId = _qSpaceId;
            hologram.QuantumSpaceName = qSpaceName;
            hologram.EnvironmentName = qspaceRow.EnvironmentName;
            hologram.QuantumSpaceType = qspaceRow.Type;

            var holoFile = Registry.GetDirectory_HologramFile(_qSpaceId, holoRow.Id);
            Directory.CreateDirectory(Path.GetDirectoryName(holoFile)!);
            var blob = HologramTools.Serialize(hologram, true, Registry.HologramPassword)
                ?? throw new Exception("Could not serialize hologram");
            await File.WriteAllBytesAsync(holoFile, blob).ConfigureAwait(false);

            if (deployment == null)
                return new DeployMsgs.DeployResponse() { IsSuccess = true, DeploymentId = 0 };

            qSpace.Hologram = hologram;
            qSpace.DeploymentId = deployment.Id;
            await qSpace.RebuildServiceInfo().ConfigureAwait(false);

            await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.user_deployed_hologram_to_quantum_space_v2)
                .WithValue_User("user", User)
                .WithValue_QuantumSpace("qspace", qSpace)
                .WithValue("depId", deployment.Id.ToStringInvariant())
                .WithValue("holoId", holoRow.Id.ToStringInvariant(), new { holoRow.Git_Branch, holoRow.Git_CommitId }.ToJSON())
                .ForHologram(holoRow.Id)
                .ForDeploymentId(deployment.Id)
                .SubmitAsync(Registry.DB_Master).ConfigureAwait(false);

            try
            {
                var fiber = (Welbelio.Glow.Fiber.Fiber)Registry.SystemFiberMQ;
                var msg = new NewDeploymentAnnouncement()
                {
                    QuantumSpaceId = _qSpaceId,
                    DepoymentId = deployment.Id,
                    HologramDepoymentVersion = qspaceRow.DeploymentVersion,
                };
                var routingKey = fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
                await fiber.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKey, msg).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception while NewDeploymentAnnouncement");
            }

            return new DeployMsgs.DeployResponse() { IsSuccess = true, DeploymentId = deployment.Id };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception while finalizing deployment");
            return new DeployMsgs.DeployResponse() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
        }
    }
}
